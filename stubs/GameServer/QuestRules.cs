// Stand-in for the game's server: its balancing of quests, daily missions, the vault, scheduled
// events and the profile, as the server keeps it (a few entries; tests may change them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Com.Elroria.Millennium.Protobuf.Missions;
using Com.Elroria.Millennium.Protobuf.Vault;

namespace GameServer
{
    public class QuestRules
    {
        public class Quest
        {
            public int WodId;
            /// <summary>
            /// The stat whose value is the quest's progress (e.g. a resource held).
            /// </summary>
            public int StatId;
            public double Amount;
            public int RewardStatId;
            public double RewardAmount;
            /// <summary>
            /// The base quest given once this one is claimed; 0 ends the chain.
            /// </summary>
            public int NextWodId;
        }

        public class VaultOption
        {
            public int Level;
            public InvestmentOption Option;
            public long MinInvestment;
            public long MaxInvestment;
            public int Seconds;
            public double Interest;
        }

        public class Mission
        {
            public int Quality;
            public int Seconds;
            public int RewardStatId;
            public long RewardAmount;
            public MissionType Type = MissionType.Daily;
        }

        public class ScheduledEvent
        {
            public long Id;
            public int CharacteristicWodId;
            public DateTime Start;
            public int SecondsDuration;
        }

        public class OneTimeReward
        {
            public int WodId;
            public string Trigger;
            public Dictionary<int, long> Contents;
        }

        public class SpecialChest
        {
            public long Id;
            /// <summary>
            /// Seconds from the player's first chest query until the chest can be collected.
            /// </summary>
            public int Seconds;
            public int RewardStatId;
            public long RewardAmount;
        }

        /// <summary>
        /// An event of the balancing (EventsMetadata): it runs in cycles of its duration from the
        /// start of the cycles, the cycle's last CooldownSeconds without the event; points for the units
        /// trained while it runs.
        /// </summary>
        public class EventCharacteristic
        {
            public int WodId;
            public int CycleSeconds;
            public int CooldownSeconds;
            public readonly Dictionary<int, double> PointsPerUnit = new Dictionary<int, double>();
            /// <summary>The balancing's solo milestones (From: the cumulative points) and ranking rewards (From-To: the ranks).</summary>
            public readonly List<EventReward> Milestones = new List<EventReward>();
            public readonly List<EventReward> RankingRewards = new List<EventReward>();
        }

        public class EventReward
        {
            public long From;
            public long To;
            public readonly Dictionary<int, long> Contents = new Dictionary<int, long>();
        }

        /// <summary>
        /// The MTF seasons follow each other every MtfSeasonSeconds from the start of the cycles (the
        /// balancing names no season length; chosen here), unless a test or the server's
        /// --mtf-season-seconds sets one.
        /// </summary>
        public int MtfSeasonSeconds = 7 * 86400;

        /// <summary>
        /// When the first cycle of the events and MTF seasons began.
        /// </summary>
        public DateTime CyclesStart = DateTime.UnixEpoch;
        /// <summary>
        /// When the server started: the MTF seasons are numbered as the client shows them, the season
        /// running then 1, the next 2, ...
        /// </summary>
        public DateTime SeasonsNumberedFrom = DateTime.UtcNow;
        private ScheduledEvent _mtfSeason;
        public ScheduledEvent MtfSeason
        {
            get
            {
                if (_mtfSeason != null)
                    return _mtfSeason;
                ScheduledEvent season = Cycle(0, 0, MtfSeasonSeconds, 0, 0);
                season.Id = 1 + (long)Math.Ceiling((season.Start - SeasonsNumberedFrom).TotalSeconds / MtfSeasonSeconds);
                return season;
            }
            set { _mtfSeason = value; }
        }

        public readonly List<EventCharacteristic> EventCharacteristics = new List<EventCharacteristic>();

        public int HardCurrencyStatId = 1;
        public int MightStatId = 100205;
        public int KillsStatId = 3;

        /// <summary>
        /// The events button shows once the player's mining rig has this level; the level is also
        /// a stat the player holds, as the client reads it.
        /// </summary>
        public int MiningRigCharacteristicId = 3001;
        public int EventButtonMinMiningRigLevelStatId = 8301;
        public int EventButtonMinMiningRigLevel = 2;

        public readonly List<Quest> BaseQuests = new List<Quest>
        {
            new Quest { WodId = 1001, StatId = 10, Amount = 100, RewardStatId = 1, RewardAmount = 50, NextWodId = 1002 },
            new Quest { WodId = 1002, StatId = 10, Amount = 6000, RewardStatId = 1, RewardAmount = 100, NextWodId = 1003 },
            new Quest { WodId = 1003, StatId = 10, Amount = 10000, RewardStatId = 1, RewardAmount = 100, NextWodId = 1004 },
            new Quest { WodId = 1004, StatId = 10, Amount = 15000, RewardStatId = 1, RewardAmount = 150 },
            new Quest { WodId = 1101, StatId = 11, Amount = 6000, RewardStatId = 1, RewardAmount = 100, NextWodId = 1102 },
            new Quest { WodId = 1102, StatId = 11, Amount = 10000, RewardStatId = 1, RewardAmount = 100, NextWodId = 1103 },
            new Quest { WodId = 1103, StatId = 11, Amount = 15000, RewardStatId = 1, RewardAmount = 150 },
            new Quest { WodId = 1201, StatId = 12, Amount = 100000, RewardStatId = 1, RewardAmount = 200, NextWodId = 1202 },
            new Quest { WodId = 1202, StatId = 12, Amount = 250000, RewardStatId = 1, RewardAmount = 300 }
        };

        /// <summary>
        /// The base quests every player starts with.
        /// </summary>
        public readonly List<int> FirstBaseQuests = new List<int> { 1001, 1101, 1201 };

        public readonly List<Quest> DailyQuests = new List<Quest>
        {
            new Quest { WodId = 2001, StatId = 11, Amount = 3, RewardStatId = 1, RewardAmount = 10 }
        };

        public int DailyLootboxRewardStatId = 1;
        public double DailyLootboxRewardAmount = 25;

        public readonly List<VaultOption> VaultOptions = new List<VaultOption>
        {
            new VaultOption { Level = 1, Option = InvestmentOption.OPTION_1, MinInvestment = 10, MaxInvestment = 1000, Seconds = 86400, Interest = 0.1 },
            new VaultOption { Level = 1, Option = InvestmentOption.OPTION_2, MinInvestment = 100, MaxInvestment = 5000, Seconds = 3 * 86400, Interest = 0.25 },
            new VaultOption { Level = 2, Option = InvestmentOption.OPTION_1, MinInvestment = 10, MaxInvestment = 2000, Seconds = 86400, Interest = 0.15 },
            new VaultOption { Level = 2, Option = InvestmentOption.OPTION_2, MinInvestment = 100, MaxInvestment = 10000, Seconds = 3 * 86400, Interest = 0.3 },
            new VaultOption { Level = 2, Option = InvestmentOption.OPTION_3, MinInvestment = 1000, MaxInvestment = 50000, Seconds = 7 * 86400, Interest = 0.5 }
        };

        /// <summary>
        /// Vault levels above the first, by the lowest offer price point whose purchase unlocks
        /// them (the balancing's VaultLevels).
        /// </summary>
        public readonly SortedDictionary<int, int> VaultLevelPricePoints = new SortedDictionary<int, int> { { 2, 2 } };

        public readonly List<Mission> DailyMissions = new List<Mission>
        {
            new Mission { Quality = 1, Seconds = 600, RewardStatId = 1, RewardAmount = 5 },
            new Mission { Quality = 2, Seconds = 1800, RewardStatId = 1, RewardAmount = 15 }
        };

        /// <summary>
        /// Offered with the daily missions to a player in an alliance.
        /// </summary>
        public readonly List<Mission> AllianceMissions = new List<Mission>
        {
            new Mission { Quality = 1, Seconds = 900, RewardStatId = 1, RewardAmount = 10, Type = MissionType.Alliance },
            new Mission { Quality = 2, Seconds = 3600, RewardStatId = 1, RewardAmount = 30, Type = MissionType.Alliance }
        };

        public int MissionsRefreshSeconds = 86400;
        public int StatusMessageMaxLength = 100;

        /// <summary>
        /// The events of the coming cycle of each of the balancing's events, of the running cycle,
        /// and of the cycle before (ended).
        /// </summary>
        public List<ScheduledEvent> ScheduledEvents
        {
            get
            {
                List<ScheduledEvent> events = new List<ScheduledEvent>();
                foreach (EventCharacteristic characteristic in EventCharacteristics)
                    events.Add(Cycle(characteristic.WodId, characteristic.WodId, characteristic.CycleSeconds, characteristic.CooldownSeconds, -1));
                foreach (EventCharacteristic characteristic in EventCharacteristics)
                    for (int back = 1; back >= 0; back--)
                        events.Add(Cycle(characteristic.WodId, characteristic.WodId, characteristic.CycleSeconds, characteristic.CooldownSeconds, back));
                return events;
            }
        }

        /// <summary>The one-time reward of a player's first alliance (the client's AllianceJoinRewardRule).</summary>
        public const int AllianceJoinRewardWodId = 9601;

        /// <summary>
        /// The cycle of the given length running now (back: so many cycles before), its id the
        /// cycle's number and the characteristic's id.
        /// </summary>
        private ScheduledEvent Cycle(int idSuffix, int characteristicWodId, int cycleSeconds, int cooldownSeconds, int back)
        {
            long cycle = (long)Math.Floor((DateTime.UtcNow - CyclesStart).TotalSeconds / cycleSeconds) - back;
            return new ScheduledEvent
            {
                Id = cycle * 10000 + idSuffix,
                CharacteristicWodId = characteristicWodId,
                Start = CyclesStart.AddSeconds(cycle * cycleSeconds),
                SecondsDuration = cycleSeconds - cooldownSeconds
            };
        }

        /// <summary>
        /// Reads the events of the client's balancing (Resources/EventsMetadata.asset).
        /// </summary>
        public void LoadEvents(string resources)
        {
            EventCharacteristics.Clear();
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, "EventsMetadata.asset"))))
                foreach (JsonElement item in document.RootElement.GetProperty("EventCharacteristics").EnumerateArray())
                {
                    EventCharacteristic characteristic = new EventCharacteristic
                    {
                        WodId = item.GetProperty("_id").GetInt32(),
                        CycleSeconds = item.GetProperty("EventDurationSecondsIncludingCooldown").GetInt32(),
                        CooldownSeconds = item.GetProperty("CooldownDurationSeconds").GetInt32()
                    };
                    if (item.TryGetProperty("EventPointsPerUnitAndTrap", out JsonElement units))
                        foreach (JsonElement unit in units.EnumerateArray())
                            characteristic.PointsPerUnit[unit.GetProperty("_targetWodId").GetInt32()] = unit.GetProperty("_pointsPerAmount").GetDouble() / unit.GetProperty("_unitAmount").GetInt32();
                    foreach (JsonElement milestone in document.RootElement.GetProperty("EventMilestonesSolo").EnumerateArray())
                        if (milestone.GetProperty("TargetCharacteristicWodId").GetInt32() == characteristic.WodId)
                            characteristic.Milestones.Add(Reward(milestone, milestone.GetProperty("CumulativePointsRequired").GetInt64(), 0));
                    foreach (JsonElement ranks in document.RootElement.GetProperty("EventRankingSolo").EnumerateArray())
                        if (ranks.GetProperty("TargetCharacteristicWodId").GetInt32() == characteristic.WodId)
                            characteristic.RankingRewards.Add(Reward(ranks, ranks.GetProperty("Ranks").GetProperty("UpperInclusive").GetInt64(), ranks.GetProperty("Ranks").GetProperty("LowerInclusive").GetInt64()));
                    EventCharacteristics.Add(characteristic);
                }
        }

        private static EventReward Reward(JsonElement item, long from, long to)
        {
            EventReward reward = new EventReward { From = from, To = to };
            foreach (string list in new[] { "RewardsStats", "RewardsConsumables" })
                foreach (JsonElement content in item.GetProperty(list).EnumerateArray())
                    reward.Contents[content.GetProperty("_id").GetInt32()] = content.GetProperty("_quantity").GetInt64();
            return reward;
        }

        /// <summary>
        /// The one-time rewards of the client's balancing (GameConfig), read with the consumables.
        /// </summary>
        public readonly List<OneTimeReward> OneTimeRewards = new List<OneTimeReward>();

        /// <summary>
        /// The MTF points a unit of unobtainium handed in gives, by the least amount of the hand-in
        /// (GameConfig's MtfHandInRewards): a hand-in takes the band of the highest amount it reaches.
        /// </summary>
        public readonly SortedDictionary<long, double> MtfHandInPoints = new SortedDictionary<long, double>();

        /// <summary>
        /// The MTF rewards of the balancing (GameConfig), by id (consumables, else stats): the
        /// milestones by the points they need; the solo and alliance places by the last place each
        /// rewards (UpperInclusive), as the client reads them: the first that reaches the place.
        /// </summary>
        public readonly SortedDictionary<long, Dictionary<int, long>> MtfMilestones = new SortedDictionary<long, Dictionary<int, long>>();
        public readonly SortedDictionary<long, Dictionary<int, long>> MtfSoloPlaces = new SortedDictionary<long, Dictionary<int, long>>();
        public readonly SortedDictionary<long, Dictionary<int, long>> MtfAlliancePlaces = new SortedDictionary<long, Dictionary<int, long>>();

        /// <summary>
        /// What a purchase of each of the balancing's offers gives, by offer characteristic (the
        /// client's data names the offers and their prices, not their contents; chosen here).
        /// </summary>
        public readonly Dictionary<int, Dictionary<int, long>> OfferContents = new Dictionary<int, Dictionary<int, long>>
        {
            { 9101, new Dictionary<int, long> { { 1, 500 }, { 3003, 2 } } }
        };

        public readonly List<SpecialChest> SpecialChests = new List<SpecialChest>
        {
            new SpecialChest { Id = 1, Seconds = 300, RewardStatId = 1, RewardAmount = 20 },
            new SpecialChest { Id = 2, Seconds = 3600, RewardStatId = 1, RewardAmount = 100 }
        };

        public Quest FindQuest(int wodId)
        {
            foreach (Quest quest in BaseQuests)
                if (quest.WodId == wodId)
                    return quest;
            foreach (Quest quest in DailyQuests)
                if (quest.WodId == wodId)
                    return quest;
            return null;
        }

        /// <summary>The highest vault level a purchase at this price point unlocks (0: none).</summary>
        public int VaultLevelUnlockedBy(int pricePoint)
        {
            int level = 0;
            foreach (KeyValuePair<int, int> unlock in VaultLevelPricePoints)
                if (pricePoint >= unlock.Value)
                    level = unlock.Key;
            return level;
        }

        public VaultOption FindVaultOption(int level, InvestmentOption option)
        {
            foreach (VaultOption vaultOption in VaultOptions)
                if (vaultOption.Level == level && vaultOption.Option == option)
                    return vaultOption;
            return null;
        }

        /// <summary>
        /// The vault level's options as the player's stats, which the client reads them from (the
        /// stat ids of the client's vault mapping: duration, minimum, maximum and interest are
        /// 8111-8114 for the first option, 8121-8124 for the second, 8131-8134 for the third).
        /// </summary>
        public Dictionary<int, double> VaultLevelStats(int level)
        {
            Dictionary<int, double> stats = new Dictionary<int, double>();
            foreach (VaultOption vaultOption in VaultOptions)
            {
                if (vaultOption.Level != level)
                    continue;
                int first = 8100 + 10 * (int)vaultOption.Option;
                stats[first + 1] = vaultOption.Seconds;
                stats[first + 2] = vaultOption.MinInvestment;
                stats[first + 3] = vaultOption.MaxInvestment;
                stats[first + 4] = vaultOption.Interest;
            }
            return stats;
        }
    }
}
