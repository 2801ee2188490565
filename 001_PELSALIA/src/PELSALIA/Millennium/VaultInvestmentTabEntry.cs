/*
 * Tab list entry for one vault investment option, whose look follows its InvestmentState. Ongoing
 * shows a progress bar that a repeating update handler refreshes from VaultSystem's active
 * investment time, and Blocked shows an overlay. Completed shows a check mark, a ready-to-collect
 * subtitle and the completed button style, and hides the icon number. Initialization and data
 * changes run the same spawn steps in order, and each step spawns or disposes its slot to match
 * the current state.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentTabEntry : EntryButtonWidgetBase<VaultInvestmentTabEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(ProgressBar))]
        protected SlotContent Progressbar;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent IconNumber;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BlockedOverlay;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CheckMark;

        [SerializeField]
        private DefaultButtonStyleConfig _completedColorStyle;

        [SerializeField]
        private DefaultButtonStyleConfig _defaultColorStyle;

        [SerializeField]
        private LocalizationKey _readyToCollect;

        [SerializeField]
        private LocalizationKey _timeRemaining;

        /// <summary>
        /// Last computed fill fraction of the progress bar; once it reaches 1, the update handler
        /// stops.
        /// </summary>
        private float _primaryFillAmount;
        private UpdateHandler _updateHandler;

        protected override IPromise InitializeData()
        {
            // Created before the spawn sequence because SpawnProgressbar starts and stops this
            // handler.
            _updateHandler = this.CreateUpdateHandler(SetProgressbar, 1);
            IconNumber.Parameters.LocalizedText = Model.IconNumber;

            // Promise.Sequence runs the steps one after another, so base content exists before the
            // state-dependent slots are added.
            return Promise.Sequence(() => base.InitializeData(), SpawnProgressbar, SpawnSecondaryText, SpawnIconOverlay, SpawnIconNumber);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            ProgressBar bar = Progressbar.As<ProgressBar>();

            if (bar != null)
            {
                // The remaining time comes from VaultSystem's single active investment, not from
                // this entry's own SecondsLeft.
                bar.SetLocalizedRightText(Systems.Get<VaultSystem>().ActiveInvestmentSecondsLeft.ToTimeString());
            }

            SetSecondaryTextVisiblity();

            SetButtonStyle(Model.InvestmentState == InvestmentState.Completed ? _completedColorStyle : _defaultColorStyle);
        }

        protected override void RemoveListeners()
        {
            // Stops the repeating SetProgressbar calls while the widget's listeners are being
            // removed.
            _updateHandler.StopUpdate();

            base.RemoveListeners();
        }

        protected override IPromise OnDataChanged()
        {
            SetButtonStyle(Model.InvestmentState == InvestmentState.Completed ? _completedColorStyle : _defaultColorStyle);

            // Uses the same step order as initialization, then the base data change, then subtitle
            // visibility last, so a subtitle spawned in this pass is also shown or hidden.
            return SpawnProgressbar().Then(SpawnSecondaryText).Then(SpawnIconOverlay).Then(SpawnIconNumber).Then(() => base.OnDataChanged()).Then(SetSecondaryTextVisiblity);
        }

        public IPromise SpawnProgressbar()
        {
            if (Model.InvestmentState == InvestmentState.Ongoing)
            {
                // Restarts the handler on every data change while the investment is ongoing, but
                // the bar itself is spawned only once.
                _updateHandler.StopUpdate();
                _updateHandler.StartUpdate();

                if (Progressbar.contentInstance == null)
                {
                    // A freshly spawned bar gets its left label from InitializeProgressbar.
                    return SpawnContentInLayout(Progressbar).Then(InitializeProgressbar);
                }
            }
            else if (Progressbar.contentInstance != null)
            {
                _updateHandler.StopUpdate();
                Progressbar.Dispose();
            }

            return Promise.Resolved();
        }

        /// <summary>
        /// The icon number shows in every state except Completed, and its text is refreshed from
        /// the model before any spawn.
        /// </summary>
        private IPromise SpawnIconNumber()
        {
            if (Model.InvestmentState != InvestmentState.Completed)
            {
                IconNumber.Parameters.LocalizedText = Model.IconNumber;

                if (IconNumber.contentInstance == null)
                {
                    return SpawnContentInLayout(IconNumber, IconNumber.Parameters);
                }
            }
            else if (IconNumber.contentInstance != null)
            {
                IconNumber.Dispose();
            }

            return Promise.Resolved();
        }

        /// <summary>
        /// Blocked spawns the overlay and Completed spawns the check mark; any other state disposes
        /// both.
        /// </summary>
        public IPromise SpawnIconOverlay()
        {
            if (Model.InvestmentState == InvestmentState.Blocked)
            {
                if (BlockedOverlay.contentInstance == null)
                {
                    return SpawnContentInLayout(BlockedOverlay, BlockedOverlay.Parameters);
                }
            }
            else if (Model.InvestmentState == InvestmentState.Completed)
            {
                if (CheckMark.contentInstance == null)
                {
                    return SpawnContentInLayout(CheckMark, CheckMark.Parameters);
                }
            }
            else
            {
                if (BlockedOverlay.contentInstance != null)
                {
                    BlockedOverlay.Dispose();
                }

                if (CheckMark.contentInstance != null)
                {
                    CheckMark.Dispose();
                }
            }

            return Promise.Resolved();
        }

        /// <summary>
        /// SubTitle comes from the base entry. It is spawned with the ready-to-collect key only
        /// when Completed; in any other state its key is cleared and it is disposed.
        /// </summary>
        private IPromise SpawnSecondaryText()
        {
            if (Model.InvestmentState == InvestmentState.Completed)
            {
                SubTitle.Parameters.LocId = _readyToCollect;

                if (SubTitle.contentInstance == null)
                {
                    return SpawnContentInLayout(SubTitle, SubTitle.Parameters);
                }
            }
            else if (SubTitle.contentInstance != null)
            {
                SubTitle.Parameters.LocId = null;
                SubTitle.Dispose();
            }

            return Promise.Resolved();
        }

        private void SetSecondaryTextVisiblity()
        {
            if (SubTitle.contentInstance != null)
            {
                SubTitle.As<LabelWidget>().Visible = Model.InvestmentState == InvestmentState.Completed;
            }
        }

        private void InitializeProgressbar(Widget widget)
        {
            ProgressBar bar = Progressbar.As<ProgressBar>();

            if (bar != null)
            {
                // Passes the key itself to SetLeftText, unlike the right text, which is set
                // through the localized setter.
                bar.SetLeftText(_timeRemaining.Key);
            }
        }

        public void SetProgressbar()
        {
            ProgressBar bar = Progressbar.As<ProgressBar>();

            if (bar != null)
            {
                double secondsLeft = Systems.Get<VaultSystem>().ActiveInvestmentSecondsLeft;
                // Fill is elapsed time over total time: a duration of 3600 with 900 seconds left
                // gives (3600 - 900) / 3600 = 0.75.
                _primaryFillAmount = (Model.SecondsDuration - (float)secondsLeft) / Model.SecondsDuration;

                bar.SetPrimaryFillValue(_primaryFillAmount);

                // Once elapsed time reaches the duration, further ticks stop, but the right label
                // is still updated on this tick.
                if (_primaryFillAmount >= 1)
                {
                    _updateHandler.StopUpdate();
                }

                bar.SetLocalizedRightText(Systems.Get<VaultSystem>().ActiveInvestmentSecondsLeft.ToTimeString());
            }
        }
    }

    /// <summary>
    /// Parameters for one tab entry. InvestmentState decides which slots VaultInvestmentTabEntry
    /// spawns, and SecondsDuration is the divisor for the progress bar fill.
    /// </summary>
    public class VaultInvestmentTabEntryParameters : EntryButtonWidgetParameters
    {
        public string IconNumber;
        public int SecondsDuration;
        public int SecondsLeft;
        public InvestmentOption InvestmentOption;
        public InvestmentState InvestmentState;

        /// <summary>
        /// Forwards the id, click callback, title and icon settings to the base entry parameters;
        /// the investment fields are filled in by Set.
        /// </summary>
        public VaultInvestmentTabEntryParameters(int id, Action<int> onButtonClicked, string title, string subtitle = "", string iconName = "", bool spawnSecondaryIcon = true, string secondaryIcon = "") : base(id, onButtonClicked, title, subtitle, iconName, spawnSecondaryIcon, secondaryIcon)
        {
        }

        public VaultInvestmentTabEntryParameters()
        {
        }

        /// <summary>
        /// Returns the same instance so it can be chained after the constructor.
        /// </summary>
        public VaultInvestmentTabEntryParameters Set(string iconNumber, int secondsDuration, int secondsLeft, InvestmentState investmentState, InvestmentOption investmentOption)
        {
            IconNumber = iconNumber;
            SecondsDuration = secondsDuration;
            SecondsLeft = secondsLeft;
            InvestmentOption = investmentOption;
            InvestmentState = investmentState;

            return this;
        }
    }
}
