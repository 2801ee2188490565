/*
 * Holds the season data: the milestone, hand-in and leaderboard tables from the downloaded game
 * config, the current season, and the regional and alliance point totals. A successful login only
 * sends a season query event, while UpdateSeason stores whatever season it is given and broadcasts
 * CurrentMtfSeasonUpdatedEvent. Point changes are broadcast as MtfUpdatedPointsEvent with both the
 * previous and the new totals. The screen-opening methods use Helper, so SetHelper must have run
 * first. The milestone lookups use the lists that SetGameConfig fills.
 */
using System.Collections.Generic;
using ElroRia.Millennium;
using ElroRia.Millenium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Hud.Events;
using ElroRia.Millenium.Hud.Widgets.HudFloatingAction;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MtfSystem : MonoBehaviour, ISystem {
        #region Data

        private List<MtfHandInRewardsWod> _handInRewards;
        /// <summary>
        /// Derived only by the HandInRewards setter; nothing else in this class assigns it.
        /// </summary>
        private List<MtfUnobtaniniumPoints> _unobtaniniumPoints;

        public List<MtfHandInRewardsWod> HandInRewards {
            get { return _handInRewards; }
            // Builds one band per pair of consecutive thresholds. Each band runs from a threshold
            // up to one below the next, at the first entry's PointsPerUnit. Example: thresholds 0,
            // 100 and 500 give the bands 0–99 and 100–499, and the last entry gets no band of its
            // own. A null value leaves the previous band list in place.
            private set {
                _handInRewards = value;
                if (_handInRewards != null) {
                    _unobtaniniumPoints = new List<MtfUnobtaniniumPoints>();
                    for (int i = 0; i < _handInRewards.Count - 1; i++) {
                        _unobtaniniumPoints.Add(new MtfUnobtaniniumPoints(_handInRewards[i].HandInThreshold, _handInRewards[i + 1].HandInThreshold - 1, _handInRewards[i].PointsPerUnit));
                    }
                }
            }
        }

        public List<MtfUnobtaniniumPoints> UnobtaniniumCoversionPoints {
            get { return _unobtaniniumPoints; }
        }

        private List<MtfMilestoneWod> RegionalMilestones { get; set; }
        private List<MtfMilestoneWod> AlliancesMilestones { get; set; }

        public List<MtfSoloLeaderboardRewardWod> MtfSoloLeaderboards { get; private set; }

        public List<MtfAllianceLeaderboardRewardWod> MtfAllianceLeaderboards { get; private set; }

        private MtfSeason _mtfCurrentSeason;
        public MtfSeason CurrentSeason {
            get { return _mtfCurrentSeason; }
        }

        public long RegionalPoints { get; private set; }
        public long AlliancePoints { get; private set; }
        public MtfSystemHelper Helper { get; private set; }

        /// <summary>
        /// Returns 0 when there is no season or when no usable ranking is present.
        /// </summary>
        public int GetCurrentMilestone(MtfSeasonType type) {
            if (CurrentSeason == null) {
                return 0;
            }
            if (type == MtfSeasonType.Alliance && CurrentSeason.AllianceRanking != null) {
                return GetMilestone(type, CurrentSeason.AllianceRanking.TotalPoints);
            }
            if (CurrentSeason.PlayerRanking != null) {
                return GetMilestone(type, CurrentSeason.PlayerRanking.TotalPoints);
            }
            return 0;
        }

        /// <summary>
        /// Any type other than Alliance gets the regional list.
        /// </summary>
        public List<MtfMilestoneWod> GetMilestones(MtfSeasonType type) {
            if (type == MtfSeasonType.Alliance) {
                return AlliancesMilestones;
            }
            return RegionalMilestones;
        }

        #endregion


        #region Init

        private GameConfig _gameConfig;

        /// <summary>
        /// Season data is requested again on every login success.
        /// </summary>
        public void AwakeSystem() {
            this.Listeners().Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        public void PostAwakeSystem() {
            // The tables are filled only when the balancing system invokes SetGameConfig. Until
            // then, the milestone and leaderboard lists are null.
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
        }

        public void SetGameConfig(GameConfigScriptable config) {
            _gameConfig = config.GameConfig;
            HandInRewards = _gameConfig.MtfHandInRewards;
            RegionalMilestones = _gameConfig.MtfMilestones;
            AlliancesMilestones = _gameConfig.MtfAlliancesMilestones;
            MtfSoloLeaderboards = _gameConfig.MtfSoloLeaderboards;
            MtfAllianceLeaderboards = _gameConfig.MtfAllianceLeaderboards;
        }

        public void SetHelper(MtfSystemHelper helper) {
            Helper = helper;
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData) {
            QueryCurrentSeason();
        }
                

        #endregion

        #region Operations

        /// <summary>
        /// The first season sets the totals directly, without a points event. A season with the
        /// same Id routes its new totals through UpdateSeasonPoints, so listeners get the old and
        /// new values. A season with a different Id replaces the stored one and leaves the totals
        /// unchanged.
        /// </summary>
        public void UpdateSeason(MtfSeason updatedSeason) {
            if (_mtfCurrentSeason == null) {
                RegionalPoints = 0;
                AlliancePoints = 0;
                if (updatedSeason.PlayerRanking != null) {    
                    RegionalPoints = updatedSeason.PlayerRanking.TotalPoints;
                }
                if (updatedSeason.AllianceRanking != null) {
                    AlliancePoints = updatedSeason.AllianceRanking.TotalPoints;
                }
            }
            else if (CurrentSeason.Id == updatedSeason.Id) {
                long regionalPoints = 0;
                long alliancePoints = 0;

                if (updatedSeason.PlayerRanking != null) {
                    regionalPoints = updatedSeason.PlayerRanking.TotalPoints;
                }
                if (updatedSeason.AllianceRanking != null) {
                    alliancePoints = updatedSeason.AllianceRanking.TotalPoints;
                }
                				
                // The previous totals are read from the properties before UpdateSeasonPoints
                // overwrites them. inventoryUpdated stays false, so the helper's points handler
                // shows no milestone dialog for this path.
                UpdateSeasonPoints(regionalPoints, RegionalPoints, alliancePoints, AlliancePoints);
            }

            // Assigned only after the Id comparison above, which needs the old season.
            _mtfCurrentSeason = updatedSeason;
            EventsManager.SendEvent(new CurrentMtfSeasonUpdatedEvent().Set(_mtfCurrentSeason));
        }

        /// <summary>
        /// The totals are overwritten even when lower than before, and the event is always sent.
        /// </summary>
        public void UpdateSeasonPoints(long regionalPoints, long previousRegionalPoints, long alliancePoints, long previousAlliancePoints, bool inventoryUpdated = false) {
            RegionalPoints = regionalPoints;
            AlliancePoints = alliancePoints;
            EventsManager.SendEvent(new MtfUpdatedPointsEvent(previousRegionalPoints,previousAlliancePoints, RegionalPoints, AlliancePoints, inventoryUpdated));
        }

        /// <summary>
        /// Returns the stored totals, not values read from the current season.
        /// </summary>
        public long GetCurrentPoints(MtfSeasonType type) {
            if (type == MtfSeasonType.Alliance) {
                return AlliancePoints;
            }
            return RegionalPoints;
        }

        /// <summary>
        /// Counts how many milestones the points reach, in list order, and stops at the first one
        /// not reached. Example: with requirements 100, 300 and 600, 350 points give 2, 50 give 0,
        /// and 600 or more give 3, the list count.
        /// </summary>
        public int GetMilestone(MtfSeasonType type, long points) {
            int milestoneId = 0;
            List<MtfMilestoneWod> milestoneList = GetMilestones(type);
            for (int i = 0; i < milestoneList.Count && points >= milestoneList[i].CumulativePointsRequired; i++) {
                milestoneId = i + 1;
            }
            return milestoneId;
        }

        /// <summary>
        /// Each query method only sends a request event; it returns nothing and changes no state
        /// here.
        /// </summary>
        public void QueryPointsInCurrentSeason() {
            EventsManager.SendEvent(new GetCurrentPointsInMtfSeasonEvent() );
        }

        public void QueryCurrentSeason() {
            EventsManager.SendEvent(new GetCurrentMtfSeasonScoreEvent() );
        }

        public void QueryCurrentSeasonRankings() {
            EventsManager.SendEvent(new GetCurrentMtfSeasonRankingEvent());
        }

        public void QueryCurrentSeasonAlliancesRankings() {
            EventsManager.SendEvent(new GetCurrentMtfSeasonAlliancesRankingEvent());
        }

        public void ViewMtfLeaderboard(MtfSeasonType type) {
            // The screen receives the season type through MtfScreenParameters. Helper must already
            // be set.
            EventsManager.SendEvent(new OpenScreen().Set(Helper.MtfLeaderboardScreenAsset.AssetName, (new MtfScreenParameters()).SetType(type)));
        }

        public void ViewMtfEvent(MtfSeasonType type) {
            EventsManager.SendEvent(new OpenScreen().Set(Helper.MtfGoalsScreenAsset.AssetName, (new MtfScreenParameters()).SetType(type)));
        }

        /// <summary>
        /// The helper assigns this method as the floating button's action.
        /// </summary>
        public void OpenMtfEventScreen() {
            EventsManager.SendEvent(new OpenScreen().Set(Helper.MtfEventScreenAsset.AssetName, new ScreenParameters()));
        }
        #endregion
    }
}
