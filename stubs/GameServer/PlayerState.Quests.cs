// Stand-in for the game's server: what it keeps of one player's quests, daily missions, vault
// investment, scheduled-event points and profile.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Vault;

namespace GameServer
{
    public partial class PlayerState
    {
        public class QuestState
        {
            public int WodId;
            public double Progress;
            public bool Collected;
        }

        public class MissionState
        {
            public long Id;
            public QuestRules.Mission Rule;
            public DateTime? FinishesAt;
        }

        public class Investment
        {
            public InvestmentOption Option;
            public long Amount;
            public double Interest;
            public int Seconds;
            public DateTime EndsAt;
        }

        /// <summary>
        /// Null until the player's quests are first asked for; then filled from the rules.
        /// </summary>
        public List<QuestState> BaseQuests;
        public List<QuestState> DailyQuests;
        public DateTime DailyQuestsResetAt;
        public bool DailyLootboxCollected;

        public List<MissionState> DailyMissions;
        public DateTime DailyMissionsRefreshAt;
        public long LastMissionId;
        /// <summary>
        /// The alliance whose missions the player was offered (0: none).
        /// </summary>
        public long MissionsAllianceId;

        public Investment VaultInvestment;

        /// <summary>
        /// Null until the player first asks for the special chests.
        /// </summary>
        public DateTime? SpecialChestsStartedAt;
        public readonly HashSet<long> CollectedSpecialChests = new HashSet<long>();

        /// <summary>
        /// When the events button was first shown to the player; null until then.
        /// </summary>
        public DateTime? EventButtonActivatedAt;

        public readonly HashSet<int> GrantedOneTimeRewards = new HashSet<int>();

        public string StatusMessage = string.Empty;
        public int VisualWodId;

        /// <summary>
        /// Scheduled event id to the points the player scored in it.
        /// </summary>
        public readonly Dictionary<long, long> EventPoints = new Dictionary<long, long>();
        /// <summary>
        /// The ended scheduled events the player has been rewarded for and told of.
        /// </summary>
        public readonly HashSet<long> EndedEvents = new HashSet<long>();
        public long MtfPoints;
    }
}
