/*
 * Shows the header of the vault investment screen: the day number and name, a state-dependent
 * overlay, checkmark and background color, a ready-to-collect label and, while an investment runs,
 * a progress bar. An update handler created during initialization ticks SetProgressbar once the
 * state is Ongoing or Completed. It stops when the fill reaches one or when listeners are removed.
 * New parameters from the screen arrive through OnDataChanged, which reapplies the visuals and
 * spawns or disposes the state-dependent widgets.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreenHeader : Widget<VaultInvestmentScreenHeaderParameters>
    {
        [SerializeField] private LabelSlotContentBehaviour _name;
        [SerializeField] private LabelSlotContentBehaviour _readyToCollect;
        [SerializeField] private LabelSlotContentBehaviour _iconNumber;

        [SerializeField] private ImageSlotContentBehaviour _iconOverlay;
        [SerializeField] private ImageSlotContentBehaviour _background;
        [SerializeField] private ImageSlotContentBehaviour _checkmark;

        [SlotConstrain(typeof(ProgressBar))]
        [SerializeField] protected SlotContent Progressbar;

        [SerializeField] private ColorReference _completedColor;
        [SerializeField] private ColorReference _defaultColor;

        [SerializeField] private LocalizationKey _timeRemaining;

        private float _primaryFillAmount;

        /// <summary>
        /// Ticks SetProgressbar once started and is stopped when the fill completes or listeners
        /// are removed.
        /// </summary>
        private UpdateHandler _updateHandler;

        protected override IPromise InitializeData()
        {
            VaultSystem vaultSystem = Systems.Get<VaultSystem>();
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            // Must exist before SpawnProgressbar and SpawnCompletedStateWidget run below, since
            // both call StartUpdate on it.
            _updateHandler = this.CreateUpdateHandler(SetProgressbar);

            int day = vaultSystem.GetFormattedDayForInvestmentOption(Model.InvestmentOption);
            _iconNumber.LabelParameters.LocalizedText = day.ToString();
            // The name label's localization template is filled with the formatted day number,
            // while the icon shows the plain digits.
            _name.LabelParameters.LocalizedText = _name.LabelParameters.LocId.Text(localizationSystem.Number(day));

            return Promise.All(SpawnProgressbar(), SpawnCompletedStateWidget());
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Applies visibility and colors, then sets the right-hand time text so it shows before
            // the first tick.
            UpdateState();
            ProgressBar progressBar = Progressbar.As<ProgressBar>();
            if (progressBar != null)
            {
                double time = Systems.Get<VaultSystem>().ActiveInvestmentSecondsLeft;
                progressBar.SetLocalizedRightText(time.ToTimeString());
            }
        }
        
        protected override IPromise OnDataChanged()
        {
            UpdateState();
            // The progress bar, the completed widgets and the base handler run one after another.
            return SpawnProgressbar().Then(SpawnCompletedStateWidget).Then(base.OnDataChanged);
        }

        protected override void RemoveListeners()
        {
            // Stops the ticking so SetProgressbar no longer runs after the header is torn down.
            _updateHandler.StopUpdate();
            base.RemoveListeners();
        }

        /// <summary>
        /// Only Ongoing keeps a progress bar: it starts the ticking and spawns the bar if it is
        /// missing, setting its left label after the spawn. Any other state disposes an existing
        /// bar.
        /// </summary>
        private IPromise SpawnProgressbar()
        {
            if (Model.InvestmentState == InvestmentState.Ongoing)
            {
                _updateHandler.StartUpdate(0);
                return Progressbar.contentInstance != null ? Promise.Resolved() : SpawnContentInLayout(Progressbar).Then(InitializeProgressbar);
            }
            if (Progressbar.contentInstance != null)
            {
                Progressbar.Dispose();
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Completed starts the ticking and spawns the checkmark and ready-to-collect label if they
        /// are missing; every other state disposes both if present.
        /// </summary>
        private IPromise SpawnCompletedStateWidget()
        {
            IPromise[] promises = new IPromise[2];
            if (Model.InvestmentState == InvestmentState.Completed)
            {
                _updateHandler.StartUpdate(0);
                promises[0] =  _checkmark.GetSlotContent().contentInstance != null ? Promise.Resolved() : SpawnContentInLayout(_checkmark.GetSlotContent(), _checkmark.SlotParameters);
                promises[1] = _readyToCollect.GetSlotContent().contentInstance != null ? Promise.Resolved() : SpawnContentInLayout(_readyToCollect.GetSlotContent(), _readyToCollect.LabelParameters);
                
                return Promise.All(promises);
            }
            
            if (_checkmark.GetSlotContent().contentInstance != null)
            {
                _checkmark.GetSlotContent().Dispose();
            }

            if (_readyToCollect.GetSlotContent().contentInstance != null)
            {
                _readyToCollect.GetSlotContent().Dispose();
            }
            
            return Promise.Resolved();
        }

        private void InitializeProgressbar(Widget widget)
        {
            ProgressBar progressBar = Progressbar.As<ProgressBar>();
            if (progressBar != null)
            {
                // Passes the localization key itself rather than translated text.
                progressBar.SetLeftText(_timeRemaining.Key);
            }
        }

        /// <summary>
        /// The checkmark shows only in Completed, the overlay only in Blocked, and the background
        /// takes the completed color only in Completed.
        /// </summary>
        private void UpdateState()
        {
            ImageWidget checkmark = _checkmark.As<ImageWidget>();
            if (checkmark != null)
            {
                checkmark.Visible = this.Model.InvestmentState == InvestmentState.Completed;
            }
            ImageWidget iconOverlay = _iconOverlay.As<ImageWidget>();
            if (iconOverlay != null)
            {
                iconOverlay.Visible = this.Model.InvestmentState == InvestmentState.Blocked;
            }
            ImageWidget background = _background.As<ImageWidget>();
            if (background != null)
            {
                background.SetColor(Model.InvestmentState == InvestmentState.Completed ? _completedColor : _defaultColor);
            }
        }

        public void SetProgressbar()
        {
            ProgressBar progressBar = Progressbar.As<ProgressBar>();
            if (progressBar != null)
            {
                var secondsLeft = Systems.Get<VaultSystem>().ActiveInvestmentSecondsLeft;
                // The fill is the elapsed fraction: with a duration of 3600 seconds and 900 left
                // it is (3600 - 900) / 3600 = 0.75.
                _primaryFillAmount = (Model.SecondsDuration - (float)secondsLeft) / Model.SecondsDuration;
                progressBar.SetPrimaryFillValue(_primaryFillAmount);
                // Once the fill reaches 1 the handler stops, so the bar stops updating after the
                // investment time has elapsed.
                if (_primaryFillAmount >= 1)
                {
                    _updateHandler.StopUpdate();
                }
                double time = Systems.Get<VaultSystem>().ActiveInvestmentSecondsLeft;
                progressBar.SetLocalizedRightText(time.ToTimeString());
            }
        }
    }
}
