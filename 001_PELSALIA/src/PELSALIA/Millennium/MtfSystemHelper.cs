/*
 * The scene-side companion to MtfSystem. On Awake it registers itself with the system, caches the
 * consumables and stats systems, and starts listening for points and season events. A points event
 * flagged as an inventory update becomes a milestone reward dialog, which sums the rewards of
 * every milestone crossed between the old and new totals. Season updates add, respawn or remove
 * the HUD floating button that opens the event screen. The class also builds season-end reward
 * lists from leaderboard rank brackets, resolves reward names and icons, and formats the hand-in
 * conversion rate line.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Hud.Events;
using ElroRia.Millenium.Hud.Widgets;
using ElroRia.Millenium.Hud.Widgets.HudFloatingAction;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium;
using ElroRia.Moonshots.Millenium.Consumables;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium {
    public class MtfSystemHelper : MonoBehaviour {
        #region Inspector data

        /// <summary>
        /// This id and the sprite below form the single entry that CreateTitleDict puts into
        /// TitleDict.
        /// </summary>
        [SerializeField]
        protected int Title_Ceo_Id;
        [SerializeField]
        protected Sprite Title_Ceo_Sprite;
        /// <summary>
        /// Dialog asset opened for the season-end rewards; the milestone dialog uses the next
        /// field.
        /// </summary>
        [SerializeField]
        private AssetReference _rewardDialog;
        [SerializeField]
        private AssetReference _milestoneRewardDialog;
        [SerializeField]
        public AssetReference MtfGoalsScreenAsset;
        [SerializeField]
        public AssetReference MtfLeaderboardScreenAsset;
        [SerializeField]
        public AssetReference MtfEventScreenAsset;
        [SerializeField]
        public LocalizationKey ScreenTitle;
        [SerializeField]
        public LocalizationKey SoloMilestoneRewardInfo;
        [SerializeField]
        public LocalizationKey AllianceMilestoneRewardInfo;
        [SerializeField]
        public LocalizationKey ConversionTableKey;
        [SerializeField]
        public DefaultButtonStyleConfig DisableButtonSytle;
        [SerializeField]
        public DefaultButtonStyleConfig EnableButtonSytle;
        /// <summary>
        /// Its Guid identifies the HUD slot that both the spawn and dispose events target.
        /// </summary>
        [SerializeField]
        private ScriptableGuid _buttonSlot;
        /// <summary>
        /// A single instance that is reused for every spawn of the floating button.
        /// </summary>
        [SerializeField]
        private FloatingActionButtonDefaultParameters _buttonParameters;

        /// <summary>
        /// Null until Awake runs; afterwards it holds one entry.
        /// </summary>
        public Dictionary<int, Sprite> TitleDict { get; private set; }

        #endregion


        #region Cached Fields
        
        private MtfSystem _mtfSystem;
        private ConsumablesSystem _consumablesSystem;
        private MillenniumStatsSystem _statsSystem;
        /// <summary>
        /// Set by AddMtfEventButton and cleared by RemoveMtfEventButton. It decides whether a
        /// non-null season adds the button or updates it.
        /// </summary>
        private bool _floatingButtonAdded;
        #endregion


        #region Unity Callbacks

        /// <summary>
        /// SetHelper runs early so the system's screen-opening methods can use this instance. The
        /// system references are cached before AddListeners, because the handlers call into
        /// _mtfSystem.
        /// </summary>
        public void Awake() {
            _mtfSystem = Systems.Get<MtfSystem>();
            _mtfSystem.SetHelper(this);
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            CreateTitleDict();
            ShowMissedSeasonsRewardDialogs();
            AddListeners();            
        }

        private void CreateTitleDict() {
            TitleDict = new Dictionary<int, Sprite>();
            // The dictionary is created fresh on each call, so this Add cannot meet a duplicate
            // key.
            TitleDict.Add(Title_Ceo_Id, Title_Ceo_Sprite);
        }
        #endregion

        #region Model Queries

        /// <summary>
        /// The info text uses the alliance or the solo localization key depending on type. The
        /// dialog gets a progress bar along with the previous and current totals.
        /// </summary>
        public void ShowMilestonesRewardDialog(MtfSeasonType type, string title, long previousPoints, long currentPoints, Dictionary<long, double> rewards) {
            string rewardMessage;
            if (type == MtfSeasonType.Alliance)
                rewardMessage = Systems.Get<LocalizationSystem>().Text(AllianceMilestoneRewardInfo);
            else
                rewardMessage = Systems.Get<LocalizationSystem>().Text(SoloMilestoneRewardInfo);
            
            MtfRewardDialogParameters parameters = new MtfRewardDialogParameters{  Title = title,
                                                                                   Rewards = rewards,
                                                                                   ShowProgressBar = true,
                                                                                   Type = type,
                                                                                   PreviousPoints = previousPoints,
                                                                                   CurrentPoints = currentPoints,
                                                                                   Info = rewardMessage
                                                                                };

            EventsManager.SendEvent(new OpenDialog().Set(_milestoneRewardDialog.AssetName, parameters));
        }

        /// <summary>
        /// Rewards come from the leaderboard bracket that matches the rank, and the dialog has no
        /// progress bar.
        /// </summary>
        public void ShowSeasonRewardDialog(MtfSeasonType type, string title, string message, int positionInSeason, string buttonText) {
            MtfRewardDialogParameters parameters = new MtfRewardDialogParameters() {
                                                                                    Title = title,
                                                                                    Message = message,
                                                                                    Rewards = GetRewards(type, positionInSeason),
                                                                                    ButtonText_DoNotUse = buttonText,
                                                                                    ShowProgressBar = false
                                                                                };

            EventsManager.SendEvent(new OpenDialog().Set(_rewardDialog.AssetName, parameters));
        }

        public void ShowMissedSeasonsRewardDialogs() {            
	    }

        
        /// <param name="id">CoreId for currencies or ResourceId for consumables</param>
        public string GetRewardName(long id) {
            // Consumable names are tried first. The stat resource is used only when no consumable
            // name is found. The id is narrowed to int for both lookups.
            string rewardName = _consumablesSystem.GetName((int)id);
            if (String.IsNullOrEmpty(rewardName)) {
                ResourceModel resource = _statsSystem.GetResourceModelByStatId((int)id);
                if (resource != null) {
                    rewardName = resource.Name;
                }
            }
            return rewardName;
        }

        /// <param name="id">CoreId for currencies or ResourceId for consumables</param>
        public string GetRewardSpriteId(long id) {
            string spriteId = _consumablesSystem.GetCoreIcon((int) id);
            if (String.IsNullOrEmpty(spriteId)) {
                ResourceModel resource = _statsSystem.GetResourceModelByStatId((int)id);
                if (resource != null) {
                    spriteId = resource.IconId;
                }
            }
            return spriteId;
        }

        /// <summary>
        /// Sums quantities per TargetWodId; TryGetValue leaves qty at 0 for an id not yet present.
        /// Example: rewards of 5 and 3 for the same id give 8.
        /// </summary>
        private void AddReward(Dictionary<long, double> rewards, MtfRewardWod reward) {
            double qty = 0;
            rewards.TryGetValue(reward.TargetWodId, out qty);
            rewards[reward.TargetWodId] = qty + reward.Quantity;
        }

        public Dictionary<long, double> GetRewards(MtfSeasonType type, int positionInSeason) {
            if (type == MtfSeasonType.Alliance) {
                return GetSeasonAllianceRewards(positionInSeason);
            }
            else {
                return GetSeasonSoloRewards(positionInSeason);
            }
        }


        /// <summary>
        /// Brackets are tested in list order, and the first one whose UpperInclusive is at or above
        /// the position is used; only the upper bound is compared. Example: with brackets ending at
        /// 1, 10 and 100, position 7 matches the second. A position beyond every bracket gives an
        /// empty dictionary.
        /// </summary>
        public Dictionary<long, double> GetSeasonSoloRewards(int positionInSeason) {
            Dictionary<long, double> rewards = new Dictionary<long, double>();
            
            for (int i = 0; i < _mtfSystem.MtfSoloLeaderboards.Count; i++) {
                MtfSoloLeaderboardRewardWod rewardWod = _mtfSystem.MtfSoloLeaderboards[i];

                if (positionInSeason <= rewardWod.Ranks.UpperInclusive) {
                    
                    for (int j = 0; j < rewardWod.RewardsConsumables.Count; j++) {
                        MtfRewardWod reward = rewardWod.RewardsConsumables[j];
                        AddReward(rewards, reward);
                    }

                    for (int j = 0; j < rewardWod.RewardsHardCurrency.Count; j++) {
                        MtfRewardWod reward = rewardWod.RewardsHardCurrency[j];
                        AddReward(rewards, reward);
                    }

                    // Stopping at the first match keeps the rewards of later brackets from being
                    // added as well.
                    break;
                }
            }
                        
            return rewards;
        }


        /// <summary>
        /// Performs the same first-match bracket search as the solo version, over the alliance
        /// table.
        /// </summary>
        public Dictionary<long, double> GetSeasonAllianceRewards(int positionInSeason) {
            Dictionary<long, double> rewards = new Dictionary<long, double>();

            for (int i = 0; i < _mtfSystem.MtfAllianceLeaderboards.Count; i++) {
                MtfAllianceLeaderboardRewardWod rewardWod = _mtfSystem.MtfAllianceLeaderboards[i];

                if (positionInSeason <= rewardWod.Ranks.UpperInclusive) {

                    for (int j = 0; j < rewardWod.RewardsConsumables.Count; j++) {
                        MtfRewardWod reward = rewardWod.RewardsConsumables[j];
                        AddReward(rewards, reward);
                    }

                    for (int j = 0; j < rewardWod.RewardsHardCurrency.Count; j++) {
                        MtfRewardWod reward = rewardWod.RewardsHardCurrency[j];
                        AddReward(rewards, reward);
                    }

                    break;
                }
            }

            return rewards;
        }

        /// <summary>
        /// The indices from previousMilestone to currentMilestone - 1 are exactly the milestones
        /// newly reached. Example: with requirements 100, 300 and 600, going from 150 to 650 points
        /// gives milestones 1 and 3, so entries 1 and 2 are summed. When points did not rise past a
        /// new milestone, the loop does not run and the result is empty.
        /// </summary>
        public Dictionary<long, double> GetMilestonesRewards(MtfSeasonType type, long previousPoints, long currentPoints) {
            int previousMilestone = _mtfSystem.GetMilestone(type, previousPoints);
            int currentMilestone = _mtfSystem.GetMilestone(type, currentPoints);

            Dictionary<long, double> rewards = new Dictionary<long, double>();
            List<MtfMilestoneWod> milestoneList = _mtfSystem.GetMilestones(type);
            for (int m = previousMilestone; m < currentMilestone; m++) {
                MtfMilestoneWod milestone = milestoneList[m];

                for (int j = 0; j < milestone.RewardsConsumables.Count; j++) {
                    MtfRewardWod reward = milestone.RewardsConsumables[j];
                    AddReward(rewards, reward);
                }
                for (int j = 0; j < milestone.RewardsHardCurrency.Count; j++) {
                    MtfRewardWod reward = milestone.RewardsHardCurrency[j];
                    AddReward(rewards, reward);
                }
            }

            return rewards;
        }

        #endregion

        #region Listeners

        private void Dispose() {
            RemoveListeners();
        }

        private void OnDestroy() {
            RemoveListeners();
        }

        protected void AddListeners() {
            this.Listeners().Add<MtfUpdatedPointsEvent>(OnUpdatedPoints)
                .Add<CurrentMtfSeasonUpdatedEvent>(OnUpdateSeason);
        }

        private void OnUpdateSeason(CurrentMtfSeasonUpdatedEvent currentMtfSeasonUpdatedEvent) {
            UpdateFloatingButton(currentMtfSeasonUpdatedEvent.Season);
        }

        private void UpdateFloatingButton(MtfSeason season) {
            if(season != null) {
                // The flag decides between adding and updating; both spawn into the same slot, which
                // replaces the button there.
                if (!_floatingButtonAdded) {
                    AddMtfEventButton();  
                }
                else {
                    UpdateMtfEventButton();
                }
            }
            else {
                // A null season removes the button and clears the flag, so the next non-null
                // season adds it again.
                RemoveMtfEventButton();
            }
        }

        protected void RemoveListeners() {
            this.Listeners().RemoveAll();
        }
        #endregion


        #region Milestone Reward

        /// <summary>
        /// Only point changes flagged as inventory updates lead to dialogs. The alliance and
        /// regional totals are checked separately, so one event can open two dialogs, the alliance
        /// one first. A rise that crosses no milestone gives no rewards and no dialog.
        /// </summary>
        private void OnUpdatedPoints(MtfUpdatedPointsEvent mtfUpdatedPointsEvent) {
            if (!mtfUpdatedPointsEvent.InventoryUpdated) {
                return;
            }
            if (mtfUpdatedPointsEvent.CurrentAlliancesPoints > mtfUpdatedPointsEvent.PreviousAlliancesPoints) {
                    string rewardDialogTitle = Systems.Get<LocalizationSystem>().Text("mtf_reward_dialog_title_milestone");
                    Dictionary<long, double> rewards = GetMilestonesRewards(MtfSeasonType.Alliance, mtfUpdatedPointsEvent.PreviousAlliancesPoints, mtfUpdatedPointsEvent.CurrentAlliancesPoints);
                    if (rewards.Count > 0) {
                        ShowMilestonesRewardDialog(MtfSeasonType.Alliance, rewardDialogTitle, mtfUpdatedPointsEvent.PreviousAlliancesPoints, mtfUpdatedPointsEvent.CurrentAlliancesPoints, rewards);
                    }
            }
            if (mtfUpdatedPointsEvent.CurrentRegionalPoints > mtfUpdatedPointsEvent.PreviousRegionalPoints) {
                    string rewardDialogTitle = Systems.Get<LocalizationSystem>().Text("mtf_reward_dialog_title_milestone");
                    Dictionary<long, double> rewards = GetMilestonesRewards(MtfSeasonType.Regional, mtfUpdatedPointsEvent.PreviousRegionalPoints, mtfUpdatedPointsEvent.CurrentRegionalPoints);
                    if (rewards.Count > 0) {
                        ShowMilestonesRewardDialog(MtfSeasonType.Regional, rewardDialogTitle, mtfUpdatedPointsEvent.PreviousRegionalPoints, mtfUpdatedPointsEvent.CurrentRegionalPoints, rewards);
                    }
            }

           
        }

        #endregion

        #region Intro Button

        /// <summary>
        /// Re-applies the button state from the system's stored season without waiting for a season
        /// event.
        /// </summary>
        public void Refresh() {
            UpdateFloatingButton(_mtfSystem.CurrentSeason);
        }

        private void AddMtfEventButton() {
            _floatingButtonAdded = true;
            // The action is set on the shared parameters object before each spawn, so adding and
            // updating send the same instance.
            _buttonParameters.Action = _mtfSystem.OpenMtfEventScreen;
            EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
        }

        private void UpdateMtfEventButton() {
            _buttonParameters.Action = _mtfSystem.OpenMtfEventScreen;
            EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
        }

        private void RemoveMtfEventButton() {
            _floatingButtonAdded = false;
            EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
        }
        #endregion

        /// <summary>
        /// Builds a new snapshot on each call; GetParams fills it from the system's milestones for
        /// the given points.
        /// </summary>
        public MtfProgressSnapshot GetMtfProgressSnapshot(MtfSeasonType type, long points) {
            MtfProgressSnapshot snapshot = new MtfProgressSnapshot();
            snapshot.GetParams(type, points);
            return snapshot;
        }

        /// <summary>
        /// Finds the band that contains points + 1. Example: with bands 0–99 and 100–499, 50 tests
        /// 51 and stops on the first band, while 99 tests 100 and uses the second. The loop never
        /// tests the last band, so when no earlier band matches, i ends at Count - 1 and that last
        /// band's PointsPerUnit is passed to the text along with 1.
        /// </summary>
        public string GetConversionRateInfoLine(long points) {
            LocalizationSystem localization = Systems.Get<LocalizationSystem>();
            List<MtfUnobtaniniumPoints> unobtaniniumPoints = _mtfSystem.UnobtaniniumCoversionPoints;
            int i = 0;
            long pointsToTest = points + 1;
            for(i = 0; i < unobtaniniumPoints.Count - 1; i++) {
                // HighRange is inclusive when the bands are built, and this test treats it as
                // inclusive too.
                if (pointsToTest >= unobtaniniumPoints[i].LowRange && pointsToTest <= unobtaniniumPoints[i].HighRange) {
                    break;
                }
            }
            return localization.Text(ConversionTableKey, 1, unobtaniniumPoints[i].PointsPerUnit);
        }

    }
}
