/*
 * Drives the vault investment screen for one investment option: it reads the option's state from
 * the vault system, spawns a header, title bar, optional description, optional slider and a
 * details list, and sets up one action button. The cached state and the chosen deposit amount are
 * shared by every builder below. Any start, collect, finish or withdraw event re-reads the state
 * and rebuilds the button, slider, description, header and list from it. Button presses only send
 * request events and never change the state directly, while slider moves update the chosen amount
 * and patch the expected-total entry in place.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreen : ScreenWidget<VaultInvestmentScreenParameters>
    {
        [SerializeField] private DefaultButtonSlotContentBehaviour _investButton;
        [SlotConstrain(typeof(VaultInvestmentScreenHeader))]
        [SerializeField] protected SlotContent Header;
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        [SerializeField] protected StringSlotContent TitleBar;
        [SlotConstrain(typeof(VaultInvestmentScreenSliderContent))]
        [SerializeField] protected SlotContent SliderContent;
        [SlotConstrain(typeof(VaultInvestmentScreenDescription))]
        [SerializeField] protected SlotContent Description;
        [SlotConstrain(typeof(EntryList))]
        [SerializeField] protected EntryListSlotContent InvestmentDetails;
        
        /// <summary>
        /// Last state read from the vault system for Model.InvestmentOption; refreshed only in
        /// InitializeData and on vault events, and every builder below branches on it.
        /// </summary>
        private InvestmentState _investmentState;
        
        [SerializeField] private AssetReference _withdrawWarningDialog;
        [SerializeField] private AssetReference _hCShopScreen;

        [SerializeField] private LocalizationKey _duration;
        [SerializeField] private LocalizationKey _interest;
        [SerializeField] private LocalizationKey _maxInvestment;
        [SerializeField] private LocalizationKey _minInvestment;

        [SerializeField] private TextStyleConfig _bold;
        [SerializeField] private TextStyleConfig _default;
        [SerializeField] private TextStyleConfig _green;
        
        [SerializeField] private LocalizationKey _withdrawLocalization;
        [SerializeField] private LocalizationKey _investLocalization;
        [SerializeField] private LocalizationKey _collectLocalization;
        [SerializeField] private LocalizationKey _goToShop;
        [SerializeField] private LocalizationKey _creditsWithInterest;
        [SerializeField] private LocalizationKey _totalCreditsExpected;
        [SerializeField] private LocalizationKey _creditsInvested;
        
        [SerializeField] private DefaultButtonStyleConfig _defaultButton;
        [SerializeField] private DefaultButtonStyleConfig _hardcurrencyButton;
        
        [SerializeField] private StringParameters _blockedDescription;
        [SerializeField] private StringParameters _notEnoughHardcurrencyDescription;

        [SerializeField] private ScriptableString _section;

        private VaultSystem _vaultSystem;

        /// <summary>
        /// Deposit amount the player has chosen; starts at the level's minimum, follows the slider
        /// while one exists, and is the amount OnStartInvestment sends.
        /// </summary>
        private int _currentSelectedValue;

        /// <summary>
        /// Cached in OnInitialized so slider callbacks can patch a single entry without rebuilding
        /// the list; while it is still null the callback does nothing.
        /// </summary>
        EntryList _entryList;
        
        protected override IPromise InitializeData()
        {
            // Fetched first because every helper called below, including GetParameters and the
            // Update methods, reads it.
            _vaultSystem = Systems.Get<VaultSystem>();

            _investmentState = _vaultSystem.GetInvestmentState(Model.InvestmentOption);
            
            VaultLevelOption levelOption = _vaultSystem.GetCurrentLevelOption(Model.InvestmentOption);

            // Must be set before GetParameters, whose expected-total entry multiplies this value
            // by the interest.
            _currentSelectedValue = levelOption.MinInvestment;

            InvestmentDetails.Parameters.EntriesParameters = GetParameters();

            // Header, title bar, description and details list start together, but the slider is
            // spawned only after the list resolves, so the list exists before the slider does.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Header, GetHeaderParameters()), 
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                UpdateDescription(),
                Promise.Sequence(
                    () => SpawnContentInLayout(InvestmentDetails, InvestmentDetails.Parameters),
                    UpdateSlider
                )
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Cached for OnSliderValueChanged, which patches one entry of this list.
            _entryList = InvestmentDetails.As<EntryList>();
            UpdateButton();
        }

        protected override void AddListeners()
        {
            // All four vault lifecycle events share one handler, which re-reads the state and
            // rebuilds the screen.
            this.Listeners().Add<VaultStartedInvestmentEvent>(OnVaultInvestmentUpdatedEvent)
                .Add<VaultCollectedInvestmentEvent>(OnVaultInvestmentUpdatedEvent)
                .Add<VaultInvestmentFinishedEvent>(OnVaultInvestmentUpdatedEvent)
                .Add<VaultWithdrawnInvestmentEvent>(OnVaultInvestmentUpdatedEvent);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            // Clears every listener registered through this.Listeners(), including the four vault
            // subscriptions above.
            this.Listeners().RemoveAll();
            
            base.RemoveListeners();
        }

        /// <summary>
        /// Chooses the button's action, text and style from the cached state: Ongoing withdraws,
        /// Ready invests or opens the shop, and Completed collects. Blocked keeps whatever action
        /// was set before, shows the invest text and becomes non-interactable. Nothing happens when
        /// the button content is not a DefaultButtonWidget.
        /// </summary>
        public void UpdateButton()
        {
            DefaultButtonWidget parameters = _investButton.As<DefaultButtonWidget>();
            if (parameters != null)
            {
                switch (_investmentState)
                {
                    case InvestmentState.Ongoing:
                        parameters.SetAction(OnWithdrawInvestment);
                        parameters.SetText(_withdrawLocalization);
                        break;
                    case InvestmentState.Ready:

                        MillenniumStatsSystem millenniumStats = Systems.Get<MillenniumStatsSystem>();
                        ResourceModel hardcurrency = millenniumStats.HardCurrency;

                        VaultLevelOption levelOption = _vaultSystem.GetCurrentLevelOption(Model.InvestmentOption);

                        // Affordability is judged against the level minimum, not the slider value:
                        // with 400 hard currency and a minimum of 500 the button becomes a shop
                        // link in the hard-currency style, while with exactly 500 it invests.
                        if (hardcurrency.CurrentValue < levelOption.MinInvestment)
                        {
                            parameters.SetAction(OnGoToShop);
                            parameters.SetText(_goToShop);
                            parameters.ApplyStyleConfig(_hardcurrencyButton);
                        }
                        else
                        {
                            parameters.SetAction(OnStartInvestment);
                            parameters.SetText(_investLocalization);
                            parameters.ApplyStyleConfig(_defaultButton);
                        }

                        break;
                    case InvestmentState.Completed:
                        parameters.SetAction(OnCollectInvestment);
                        parameters.SetText(_collectLocalization);
                        break;
                    case InvestmentState.Blocked:
                        parameters.SetText(_investLocalization);
                        break;
                }

                // Ready already applied its own style above, so every other state falls back to
                // the default style here.
                if (_investmentState != InvestmentState.Ready)
                {
                    parameters.ApplyStyleConfig(_defaultButton);
                }
                // Only Blocked disables the button.
                parameters.Interactable = _investmentState != InvestmentState.Blocked;
            }
        }

        private void OnWithdrawInvestment()
        {
            // The warning dialog calls OnAcceptWithdrawal only when the player accepts, so the
            // withdrawal is requested only after that step.
            EventsManager.SendEvent(new OpenDialog().Set(_withdrawWarningDialog.AssetName, new DialogParameters(OnAcceptWithdrawal)));
        }

        private void OnAcceptWithdrawal()
        {
            // Sent with a null payload, so no option or amount travels with the request.
            EventsManager.SendEvent<VaultWithdrawInvestmentEvent>(null);
        }

        private void OnStartInvestment()
        {
            // Sends the amount currently chosen, which is the level minimum unless the slider
            // moved it.
            EventsManager.SendEvent(new VaultStartInvestmentEvent().Set(_currentSelectedValue, Model.InvestmentOption));
        }

        private void OnCollectInvestment()
        {
            EventsManager.SendEvent<VaultCollectInvestmentEvent>(null);
        }

        private void OnGoToShop()
        {
            // The screen closes itself by its object name, then the click is tracked with the
            // vault source and the shop screen opens.
            EventsManager.SendEvent(new CloseScreen().Set(name));
            
            EventsManager.SendEvent<ShopClickTrackingEvent>(new ShopClickTrackingEvent(ShopClickSource.Vault));
            
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(_hCShopScreen.AssetName));
        }

        /// <summary>
        /// Builds the details entries in a fixed order: duration, interest, two state-dependent
        /// entries, and, only in Ready, the expected total at index 4. Returns an empty list when
        /// the vault system cannot supply the formatters.
        /// </summary>
        private List<object> GetParameters()
        {
            MillenniumLocalizationSystem localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            List<object> list = new List<object>();

            bool success = _vaultSystem.GetFormattedStat(Model.InvestmentOption, out StatFormatter durationFormatter, out StatFormatter maxInvestFormatter, out StatFormatter minInvestFormatter, out StatFormatter interestFormatter);

            VaultLevelOption levelOption = _vaultSystem.GetCurrentLevelOption(Model.InvestmentOption);

            if (success)
            {
                string formattedDuration = localizationSystem.FormattedNumber(levelOption.Duration, durationFormatter.Format(_section.Data));
                string formattedInterest = localizationSystem.FormattedNumber(levelOption.Interest, interestFormatter.Format(_section.Data));
                string formattedMinInvestment = localizationSystem.FormattedNumber(levelOption.MinInvestment, minInvestFormatter.Format(_section.Data));
                string formattedMaxInvestment = localizationSystem.FormattedNumber(levelOption.MaxInvestment, maxInvestFormatter.Format(_section.Data));

                list.Add(GetEntryParameter(_duration, formattedDuration, _default));

                list.Add(GetEntryParameter(_interest, formattedInterest, _default));
                
                list.Add(GetThirdEntry(formattedMinInvestment, minInvestFormatter.Format(_section.Data)));
                list.Add(GetFourthEntry(formattedMaxInvestment, maxInvestFormatter.Format(_section.Data)));

                // Expected total is amount plus amount times interest: 1000 selected at an
                // interest of 0.1 gives 1100, formatted as a plain number.
                if (_investmentState == InvestmentState.Ready)
                {
                    float interest = _vaultSystem.GetInterest(Model.InvestmentOption);
                    float financeWithInterest = _currentSelectedValue + (_currentSelectedValue * interest);
                    
                    string formattedCreditsWithInterest = localizationSystem.Number(financeWithInterest);
                
                    list.Add(GetEntryParameter(_totalCreditsExpected, formattedCreditsWithInterest, _green));
                }
            }
            return list;
        }

        /// <summary>
        /// While an investment is ongoing or completed, the slot that otherwise shows the minimum
        /// investment shows the amount actually deposited, using the minimum-investment format.
        /// </summary>
        private VaultInvestmentScreenListEntryParameters GetThirdEntry(string formattedStat, string minInvestFormat)
        {
            if (_investmentState == InvestmentState.Completed || _investmentState == InvestmentState.Ongoing)
            {
                MillenniumLocalizationSystem localizationSystem = Systems.Get<MillenniumLocalizationSystem>();

                // Ongoing reads the active investment and Completed reads the finished one.
                long creditsInvested = _investmentState == InvestmentState.Ongoing
                    ? _vaultSystem.ActiveInvestment.InvestmentAmount
                    : _vaultSystem.FinishedInvestment.InvestmentAmount;

                string formattedCredits = localizationSystem.FormattedNumber(creditsInvested, minInvestFormat);
                return GetEntryParameter(_creditsInvested, formattedCredits, _bold);
            }
            return GetEntryParameter(_minInvestment, formattedStat, _bold);
        }

        /// <summary>
        /// Counterpart of GetThirdEntry for the maximum-investment slot: in Ongoing or Completed it
        /// shows, in green, the stored interest multiplied by the invested amount, so 1000 at 0.1
        /// shows 100.
        /// </summary>
        private VaultInvestmentScreenListEntryParameters GetFourthEntry(string formattedStat, string maxInvestFormat)
        {
            if (_investmentState == InvestmentState.Completed || _investmentState == InvestmentState.Ongoing)
            {
                MillenniumLocalizationSystem localizationSystem = Systems.Get<MillenniumLocalizationSystem>();

                double creditsWithInterest = _investmentState == InvestmentState.Ongoing
                    ? _vaultSystem.ActiveInvestment.InvestmentInterest * _vaultSystem.ActiveInvestment.InvestmentAmount
                    : _vaultSystem.FinishedInvestment.InvestmentInterest * _vaultSystem.FinishedInvestment.InvestmentAmount;
                
                string formattedCredits = localizationSystem.FormattedNumber(creditsWithInterest, maxInvestFormat);
                return GetEntryParameter(_creditsWithInterest, formattedCredits, _green);
            }
            return GetEntryParameter(_maxInvestment, formattedStat, _bold);
        }

        private VaultInvestmentScreenListEntryParameters GetEntryParameter(LocalizationKey locKey, string localizedAmount, TextStyleConfig style)
        {
            return new VaultInvestmentScreenListEntryParameters()
            {
                DescriptionKey = locKey,
                LocalizedAmount = localizedAmount,
                AmountStyle = style
            };
        }

        /// <summary>
        /// Picks the description for the state: the blocked text when Blocked, the
        /// not-enough-hard-currency text when Ready with a balance below the minimum, and none
        /// otherwise. In the first two cases an existing description is left in place and the
        /// promise resolves at once.
        /// </summary>
        private IPromise UpdateDescription()
        {
            if (_investmentState == InvestmentState.Blocked)
            {
                return Description.contentInstance != null ? Promise.Resolved() : SpawnContentInLayout(Description, _blockedDescription);
            }

            MillenniumStatsSystem millenniumStats = Systems.Get<MillenniumStatsSystem>();
            ResourceModel hardcurrency = millenniumStats.HardCurrency;
            VaultLevelOption levelOption = _vaultSystem.GetCurrentLevelOption(Model.InvestmentOption);

            if (_investmentState == InvestmentState.Ready && hardcurrency.CurrentValue < levelOption.MinInvestment)
            {
                return Description.contentInstance != null ? Promise.Resolved() : SpawnContentInLayout(Description, _notEnoughHardcurrencyDescription);
            }

            // Every other state removes a previously spawned description.
            if (Description.contentInstance != null)
            {
                Description.Dispose();
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// A slider exists only in Ready with a balance strictly above the level minimum; at
        /// exactly the minimum no slider is spawned and the deposit stays at the minimum.
        /// </summary>
        private IPromise UpdateSlider()
        {
            MillenniumStatsSystem millenniumStats = Systems.Get<MillenniumStatsSystem>();
            ResourceModel hardcurrency = millenniumStats.HardCurrency;

            VaultLevelOption levelOption = _vaultSystem.GetCurrentLevelOption(Model.InvestmentOption);

            if (_investmentState == InvestmentState.Ready && hardcurrency.CurrentValue > levelOption.MinInvestment)
            {
                // An existing slider is kept, so the value the player chose survives a refresh.
                return SliderContent.contentInstance != null ? Promise.Resolved() : SpawnContentInLayout(SliderContent, new VaultInvestmentScreenSliderContentParameters()
                {
                    InvestmentOption = Model.InvestmentOption,
                    OnValueChanged = OnSliderValueChanged
                });
            }

            if (SliderContent.contentInstance != null)
            {
                SliderContent.Dispose();
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Pushes freshly built parameters into the spawned header and is skipped while the header
        /// content is not a VaultInvestmentScreenHeader.
        /// </summary>
        private void UpdateHeader()
        {
            VaultInvestmentScreenHeaderParameters param = GetHeaderParameters();
            VaultInvestmentScreenHeader header = Header.As<VaultInvestmentScreenHeader>();
            if (header != null)
                header.UpdateData(param);
        }

        private void OnVaultInvestmentUpdatedEvent(GameEvent eventData)
        {
            _investmentState = _vaultSystem.GetInvestmentState(Model.InvestmentOption);

            // Without a live slider, the next slider starts fresh, so the deposit returns to the minimum.
            if (SliderContent.contentInstance == null)
            {
                _currentSelectedValue = _vaultSystem.GetCurrentLevelOption(Model.InvestmentOption).MinInvestment;
            }

            UpdateButton();
            UpdateSlider();
            UpdateDescription();
            UpdateHeader();
            EntryList entry = InvestmentDetails.As<EntryList>();
            if (entry != null)
            {
                // The entries are rebuilt from scratch because a state change can add or drop the
                // expected-total entry and swap the third and fourth entries.
                InvestmentDetails.Parameters.EntriesParameters = GetParameters();
                entry.UpdateData(InvestmentDetails.Parameters);
            }
        }

        private void OnSliderValueChanged(float newValue)
        {
            // The slider value is truncated toward zero, so 1234.9 becomes 1234.
            _currentSelectedValue = (int)newValue;

            if (_entryList != null && _investmentState == InvestmentState.Ready)
            {
                // Index 4 is the expected-total entry, which GetParameters appends only in Ready,
                // matching the state check above.
                VaultInvestmentScreenListEntry entry = (VaultInvestmentScreenListEntry)_entryList.GetEntryWidget(4);

                if (entry != null)
                {
                    // Same formula as GetParameters: 1234 selected at 0.1 interest gives 1357.4
                    // before number formatting.
                    float financeWithInterest = _currentSelectedValue * (1 + _vaultSystem.GetInterest(Model.InvestmentOption));

                    LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
                    
                    string formattedCreditsWithInterest = localizationSystem.Number(financeWithInterest);

                    entry.SetAmountText(formattedCreditsWithInterest);
                }
            }
        }

        /// <summary>
        /// Seconds are filled in only while an investment is ongoing, and every other state sends
        /// zero; the remaining seconds are truncated to whole seconds.
        /// </summary>
        private VaultInvestmentScreenHeaderParameters GetHeaderParameters()
        {
            return new VaultInvestmentScreenHeaderParameters()
            {
                InvestmentState = _investmentState,
                InvestmentOption = Model.InvestmentOption,
                SecondsDuration = _investmentState == InvestmentState.Ongoing ? _vaultSystem.ActiveInvestment.InvestmentSeconds : 0,
                SecondsLeft = _investmentState == InvestmentState.Ongoing ? (int)_vaultSystem.ActiveInvestment.InvestmentSecondsRemaining : 0
            };
        }
    }
}
