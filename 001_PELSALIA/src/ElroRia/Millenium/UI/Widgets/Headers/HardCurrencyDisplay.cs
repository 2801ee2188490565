using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.UI.Widgets.Headers
{
    /// <summary>
    /// Widget for hard currency item display
    /// </summary>
    public class HardCurrencyDisplay : Widget<WidgetParameters>, IObserver<ResourceModel>
    {
        /// <summary>
        /// Button
        /// </summary>
        [SerializeField] private Button _button;
        /// <summary>
        /// Amount text
        /// </summary>
        [SerializeField] private Text _amount;

        /// <summary>
        /// Millennium stats system
        /// </summary>
        private MillenniumStatsSystem _statsSystem;

        /// <summary>
        /// Whether hard currency has already been cached
        /// </summary>
        private bool HardCurrencyCached = false;

        /// <summary>
        /// Awake
        /// </summary>
        protected override void Awake()
        {
            // The stats system may be absent at Awake, in which case the amount is first shown
            // when data initializes or stats update.
            base.Awake();
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            if(_statsSystem)
                OnDataChanged();
        }
        
                /// <summary>
        /// Attempts to initialize the widgets data from the WidgetsModel
        /// </summary>
        /// <returns>Promise to load required data if any</returns>
        protected override IPromise InitializeData()
        {
            // Refreshes the amount on initialization; this dereferences the stats system fetched
            // in Awake or on first use.
            OnDataChanged();
            return Promise.Resolved();
        }
        /// <summary>
        /// Executes when the button gets clicked
        /// </summary>
        private void OnClick()
        {
            Debug.Log("Hard Currency");
        }

        /// <summary>
        /// Updates the view with the changed model data
        /// </summary>
        /// <returns>Promise that is resolved when all views were updated</returns>
        protected override IPromise OnDataChanged()
        {
            if (!_statsSystem)
                _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _amount.text = Systems.Get<LocalizationSystem>().Number(_statsSystem.HardCurrency.CurrentValue);
            return base.OnDataChanged();
        }

        /// <summary>
        /// <see cref="Widget.AddListeners()"/>
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
            _button.onClick.AddListener(OnClick);
        }

        /// <summary>
        /// <see cref="Widget.RemoveListeners()"/>
        /// </summary>
        protected override void RemoveListeners()
        {
            // Both checks keep removal working when the stats system or button no longer exist.
            if (_statsSystem)
            {
                _statsSystem.HardCurrency.RemoveObserver(this);
                HardCurrencyCached = false;
            }
            if (_button)
            {
                _button.onClick.RemoveListener(OnClick);
            }
            EventsManager.RemoveListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
            base.RemoveListeners();
        }

        /// <summary>
        /// Obsever method for monitoring StatsSystem changes
        /// </summary>
        /// <param name="observedObject"></param>
        public void OnObservableChanged(ResourceModel observedObject)
        {
            // Formats the observed value through the localization system so it matches
            // OnDataChanged.
            _amount.text = Systems.Get<LocalizationSystem>().Number(observedObject.CurrentValue);
        }

        /// <summary>
        /// Called after stats have been updated
        /// </summary>
        /// <param name="eventData">Unused</param>
        public void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
        {
            // The observer is registered once, on the first stats update after listeners are added,
            // so later updates do not add duplicates.
            if (!_statsSystem)
                _statsSystem = Systems.Get<MillenniumStatsSystem>();
            if (!HardCurrencyCached)
            {
                HardCurrencyCached = true;
                _statsSystem.HardCurrency.AddObserver(this);
            }
            OnDataChanged();
        }
    }
}
