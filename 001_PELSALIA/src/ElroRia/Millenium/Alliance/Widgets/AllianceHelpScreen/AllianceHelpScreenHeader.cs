/*
 * Drives the header of the alliance help screen: a countdown to the daily reset, a title, and
 * either a milestone progress bar of help given or the earned reward once the daily help total is
 * reached. InitializeData reads the reset time and reward state before spawning the slots. A
 * one-second update handler, started in AddListeners and stopped in RemoveListeners, refreshes the
 * countdown text. A DailyFundsLoyalityUpdatedEvent replaces the model's help bar and reruns the
 * reset, reward, progress and spawn steps. The remaining time is computed from _secondsUntilReset
 * and _initialTime, so SetResetTime is always followed by recapturing _initialTime.
 */
using Assets.ElroRia.Millenium.Scripts.Alliance;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen
{
    public class AllianceHelpScreenHeader : Widget<AllianceHelpScreenHeaderParameters>
    {
        [SlotConstrain(typeof (MilestoneProgressbar))]
        [SerializeField]
        protected SlotContent MilestoneProgressbar;
        [SlotConstrain(typeof (SectionTitle))]
        [SerializeField]
        protected SectionTitleSlotContent ResetTimer;
        [SlotConstrain(typeof (LabelWidget))]
        [SerializeField]
        protected LabelSlotContent Title;
        [SlotConstrain(typeof (AllianceDailyHelpReward))]
        [SerializeField]
        protected SlotContent Reward;
        /// <summary>
        /// Seconds from the moment SetResetTime ran until the reset; negative if the reset time had
        /// already passed.
        /// </summary>
        private float _secondsUntilReset;
        private LocalizationSystem _localizationSystem;
        [SerializeField]
        protected LocalizationKey basicalliance_fundresetsin_name_id;
        [SerializeField]
        protected LocalizationKey basicalliance_funsandloyalty_form_id;
        [SerializeField]
        protected LocalizationKey basicalliance_dailyfundsandloyalty_name_id;
        [SerializeField]
        protected LocalizationKey basicalliance_dailyfundsandloyaltyearned_name_id;
        [SerializeField]
        protected LocalizationKey basicalliance_dailyfundsandloyaltyearned2_name_id;
        [SerializeField]
        protected MilestoneStyleConfig MilestoneStyleConfig;
        /// <summary>
        /// Real time captured right after SetResetTime; the time elapsed since then is subtracted
        /// from _secondsUntilReset to get the countdown.
        /// </summary>
        private float _initialTime;
        /// <summary>
        /// Set only by the update event and cleared when a help query is sent, so each update
        /// allows at most one query when the countdown hits zero; it starts false, so no query is
        /// sent before the first update.
        /// </summary>
        private bool _receivedAllianceHelpUpdate;
        private bool _achievedReward;
        /// <summary>
        /// These two reward values are filled only when _achievedReward is true and are used by
        /// SpawnContent.
        /// </summary>
        private int _allianceFundsReward;
        private int _loyaltyReward;
        private AllianceHelpHandler _allianceHelpHandler;
        private UpdateHandler _updateHandler;

        /// <summary>
        /// A negative recorded level means none was stored, so the current base level is used
        /// instead; for example -1 gives the current level, while 12 gives 12.
        /// </summary>
        private int BaseLevelAtRewardTime => Model.DailyFundsloyaltyHelpBar.BaseLevelAtRewardTime < 0
            ? Systems.Get<MillenniumStatsSystem>().StatsHelper.GetCurrentBaseLevel()
            : Model.DailyFundsloyaltyHelpBar.BaseLevelAtRewardTime;

        protected override void Awake()
        {
            base.Awake();
            // Calls UpdateResetTime once per second, but only after StartUpdate in AddListeners.
            _updateHandler = this.CreateUpdateHandler(UpdateResetTime, 1f);
        }

        protected override IPromise InitializeData()
        {
            // The handler and localization system must be fetched first because SetResetTime and
            // GetLocalizedText read them.
            _allianceHelpHandler = Systems.Get<AllianceSystem>().AllianceHelpHandler;
            _localizationSystem = Systems.Get<LocalizationSystem>();
            SetResetTime();
            _initialTime = Time.realtimeSinceStartup;
            ResetTimer.Parameters.Text = GetLocalizedText();
            // Runs before SpawnContent so it chooses between the reward and the progress bar.
            UpdateAchievedReward();
            // All three spawns run together, and the returned promise resolves when every one has
            // finished.
            return Promise.All(SpawnContentInLayout(ResetTimer, ResetTimer.Parameters), SpawnContentInLayout(Title, Title.Parameters), SpawnContent());
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Pushes the current help amount into the progress bar once it exists; this is skipped
            // if the reward is shown.
            UpdateProgressbar();
            UpdateText(_achievedReward);
        }

        private void OnDailyFundsLoyalityUpdated(DailyFundsLoyalityUpdatedEvent eventData)
        {
            _receivedAllianceHelpUpdate = true;
            // Takes the handler's current help bar so every later step reads the fresh data.
            Model.DailyFundsloyaltyHelpBar = _allianceHelpHandler.DailyFundsloyaltyHelpBar;
            SetResetTime();
            _initialTime = Time.realtimeSinceStartup;
            UpdateAchievedReward();
            UpdateProgressbar();
            UpdateText(_achievedReward);
            // Swaps the progress bar and reward slots if the achieved state changed; the returned
            // promise is not awaited.
            SpawnContent();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<DailyFundsLoyalityUpdatedEvent>(OnDailyFundsLoyalityUpdated);
            _updateHandler.StartUpdate(0f);
        }

        private void UpdateResetTime()
        {
            ResetTimer.As<SectionTitle>().Text = GetLocalizedText();
        }

        private void UpdateProgressbar()
        {
            // While the reward is shown the progress bar slot has been disposed, so there is
            // nothing to update.
            if (_achievedReward)
                return;
            MilestoneProgressbar milestoneProgressbar = MilestoneProgressbar.As<MilestoneProgressbar>();
            if (milestoneProgressbar != null)
                milestoneProgressbar.UpdateData(GetMilestoneProgressbarParameters());
        }

        private void UpdateAchievedReward()
        {
            // The reward is reached when help given meets the daily total for the level; for
            // example 10 given against a total of 10 counts as achieved.
            _achievedReward = Model.DailyFundsloyaltyHelpBar.GivenHelpAmount >= _allianceHelpHandler.GetTotalDailyAllianceHelpCount(BaseLevelAtRewardTime);
            if (!_achievedReward)
                return;
            _allianceHelpHandler.GetRewardForAllianceHelp(BaseLevelAtRewardTime, out _allianceFundsReward,
                out _loyaltyReward);
        }

        private string GetLocalizedText()
        {
            float elapsedSeconds = Time.realtimeSinceStartup - _initialTime;
            float secondsLeft = _secondsUntilReset - elapsedSeconds;
            // For example, 3600 seconds until reset with 600 elapsed shows 3000 seconds; negative
            // values are clamped to zero.
            string timeString = Mathf.Clamp(secondsLeft, 0.0f, int.MaxValue).ToTimeString();
            // Once time has run out after an update, this asks for fresh help data for the current
            // alliance and clears the flag so the request goes out only once.
            if (secondsLeft <= 0.0 && _receivedAllianceHelpUpdate)
            {
                _receivedAllianceHelpUpdate = false;
                long allianceId = Systems.Get<AllianceSystem>().AllianceId;
                EventsManager.SendEvent(new GetAllianceHelpQueryEvent().Set(allianceId));
            }
            return _localizationSystem.Text(basicalliance_fundresetsin_name_id, timeString);
        }

        protected override void RemoveListeners()
        {
            // The timer stops first so that no countdown tick runs after the listeners are
            // removed.
            _updateHandler.StopUpdate();
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void SetResetTime()
        {
            DateTime fundLoyaltyResetDateTime = _allianceHelpHandler.HelpBarResetDateTime;
            // Measured against local DateTime.Now; the result can be negative if the reset time is
            // in the past.
            TimeSpan timeSpan = fundLoyaltyResetDateTime - DateTime.Now;
            _secondsUntilReset = Convert.ToSingle(timeSpan.TotalSeconds);
        }

        private MilestoneProgressbarParameters GetMilestoneProgressbarParameters()
        {
            MilestoneProgressbarParameters progressbarParameters = new MilestoneProgressbarParameters();
            Assets.ElroRia.Millenium.Scripts.Alliance.Metadata.DailyAllianceHelpRewardWod allianceHelpRewardLevel = _allianceHelpHandler.GetDailyAllianceHelpRewardLevel(BaseLevelAtRewardTime);
            // If no reward level exists for the base level, empty parameters are returned.
            if (allianceHelpRewardLevel == null)
                return progressbarParameters;
            var IMilestoneThresholdList =
                Assets.ElroRia.Millenium.Scripts.Alliance.Metadata.DailyAllianceHelpRewardWod
                    .ToMilestoneThresholds(allianceHelpRewardLevel.AllianceHelpThresholds);
            // The milestones come from the level's help thresholds, and progress is the help
            // amount given.
            return progressbarParameters.Set(IMilestoneThresholdList, Model.DailyFundsloyaltyHelpBar.GivenHelpAmount, MilestoneStyleConfig);
        }

        private void UpdateText(bool achievedReward)
        {
            LabelWidget labelWidget = Title.As<LabelWidget>();
            // This does nothing if the Title slot holds no LabelWidget.
            if (!(labelWidget != null))
                return;
            labelWidget.SetText(achievedReward ? basicalliance_dailyfundsandloyaltyearned_name_id : basicalliance_dailyfundsandloyalty_name_id);
        }

        /// <summary>
        /// Keeps only one of the two slots filled: the slot that does not match the achieved state
        /// is disposed, and the matching slot is spawned only if empty, so repeated calls do not
        /// spawn twice. Otherwise it returns a resolved promise.
        /// </summary>
        private IPromise SpawnContent()
        {
            if (_achievedReward)
            {
                if (MilestoneProgressbar.contentInstance != null)
                    MilestoneProgressbar.Dispose();
                if (Reward.contentInstance == null)
                    return SpawnContentInLayout(Reward, new AllianceDailyHelpRewardParameters().Set(_loyaltyReward, _allianceFundsReward));
            }
            else
            {
                if (Reward.contentInstance != null)
                    Reward.Dispose();
                if (MilestoneProgressbar.contentInstance == null)
                    return SpawnContentInLayout(MilestoneProgressbar, GetMilestoneProgressbarParameters());
            }
            return Promise.Resolved();
        }
    }
}
