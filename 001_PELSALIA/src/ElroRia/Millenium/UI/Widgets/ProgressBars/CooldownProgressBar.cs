/*
 * Shows a countdown bar with a localized label and a remaining-time text. Callers set TotalTime
 * first to fix the slider's maximum, then Time to place the slider at maxValue minus the seconds
 * left. After that the slider advances by itself each frame, while the time text changes only when
 * Time is set again. The label is kept as a localization id and looked up again whenever a
 * language change event arrives while listeners are registered.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.UI.Widgets.ProgressBars
{
    public class CooldownProgressBar : Widget<WidgetParameters>
    {
        [SerializeField,]
        private Text _description;
        [SerializeField,]
        private Text _time;
        [SerializeField,]
        private Slider _progression;
        
        private string _textId;

        private void Update()
        {
            // Adds the frame's elapsed seconds, so the bar fills in real time between Time
            // updates; the slider clamps at maxValue.
            _progression.value += UnityEngine.Time.deltaTime;
        }

        public string Text
        {
            get => _textId;
            set
            {
                _textId = value;
                _description.text = Systems.Get<LocalizationSystem>().Text(_textId);
            }
        }

        public bool TextVisible
        {
            get => _description.enabled;
            set => _description.enabled = value;
        }

        public bool ProgressBarVisible
        {
            get => _progression.enabled;
            set => _progression.enabled = value;
        }

        public int Time
        {
            set
            {
                // The slider shows elapsed time: with TotalTime 60 and Time 45 the value becomes
                // 15.
                _progression.value = _progression.maxValue - value;
                _time.text = value.ToTimeString();
            }
        }

        public int TotalTime
        {
            set => _progression.maxValue = value;
        }

        protected override IPromise InitializeData()
        {
            OnDataChanged();

            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            
            EventsManager.AddListener<LanguageChangedEvent>(OnLanguageChanged);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            
            EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
        }

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            // Looks up the stored id again so the label follows the new language.
            _description.text = Systems.Get<LocalizationSystem>().Text(Text);
        }

        public override void Dispose()
        {
            // Resets through the setters so the label, slider and time text are cleared before the
            // widget is reused.
            Text = string.Empty;
            Time = 0;
            TotalTime = 0;
            
            base.Dispose();
        }
    }
}
