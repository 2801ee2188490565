/*
 * Adds editor-assigned screen references and titles on top of the mission guide. The questbook and
 * incentivized alliance screens are exposed as they are, while the mission screen and title are
 * chosen from the MissionType worked out in the base BeginGuide.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.GuideTrees
{
    public class QuestBaseQuestStartDailyMissionGuide : QuestBaseQuestStartDailyMissionDirectGuide
    {
        #region Editor Fields

        [SerializeField]
        private AssetReference _questbookScreen;

        [SerializeField]
        private AssetReference _dailyMissionScreen;

        [SerializeField]
        private AssetReference _allianceMissionScreen;

        [SerializeField]
        private AssetReference _incentivizedAllianceScreen;

        [SerializeField]
        private LocalizationKey _dailyMissionTitle;

        [SerializeField]
        private LocalizationKey _allianceMissionTitle;

        #endregion

        #region Properties

        public AssetReference QuestbookScreen
        {
            get { return _questbookScreen; }
        }

        public AssetReference DailyMissionScreen
        {
            // ALLIANCE_MISSION picks the alliance screen and every other value picks the daily
            // one, so this reflects the current quest only after BeginGuide has set MissionType.
            get { return MissionType == MissionType.ALLIANCE_MISSION ? _allianceMissionScreen : _dailyMissionScreen; }
        }

        public AssetReference IncentivizedAllianceScreen
        {
            get { return _incentivizedAllianceScreen; }
        }

        public LocalizationKey DailyMissionText
        {
            get { return MissionType == MissionType.ALLIANCE_MISSION ? _allianceMissionTitle : _dailyMissionTitle; }
        }

        #endregion
    }
}
