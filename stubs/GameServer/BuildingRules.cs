// Stand-in for the game's server: its balancing of buildings and research, read from the same data
// files the client ships (Data/Resources/BuildingsMetadata.asset, ResearchMetadata.asset), plus the
// server's own rules (queues, the free skip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public class BuildingRules
    {
        public class Level
        {
            public int Id;
            public int CharacteristicId;
            public int Number;
            public int NextId = -1;
            public int Seconds;
            public readonly Dictionary<int, double> Costs = new Dictionary<int, double>();
            /// <summary>
            /// Stat id to the amount the player gets when the level is done (the hero's experience...).
            /// </summary>
            public readonly Dictionary<int, double> Rewards = new Dictionary<int, double>();
            /// <summary>
            /// Building or research level ids the player must own (that level or a higher one).
            /// </summary>
            public readonly List<int> Requirements = new List<int>();
            /// <summary>
            /// Stat modifier id to what the built level gives it (a resource's hourly income or capacity).
            /// </summary>
            public readonly Dictionary<int, double> Abilities = new Dictionary<int, double>();
        }

        public class Characteristic
        {
            public int Id;
            public string SlotType;
            public int MinQuantity;
            public int MaxQuantity;
        }

        public readonly Dictionary<int, Level> BuildingLevels = new Dictionary<int, Level>();
        public readonly Dictionary<int, Characteristic> Buildings = new Dictionary<int, Characteristic>();
        /// <summary>
        /// Slot id to the slot type it takes.
        /// </summary>
        public readonly Dictionary<int, string> Slots = new Dictionary<int, string>();
        /// <summary>
        /// Slot id to the building level a new base has there.
        /// </summary>
        public readonly Dictionary<int, int> InitialBuildings = new Dictionary<int, int>();
        public readonly Dictionary<int, Level> ResearchLevels = new Dictionary<int, Level>();

        /// <summary>
        /// The stats a new player has (StatsMetadata's PlayerStatsInit, as the client starts one).
        /// </summary>
        public readonly Dictionary<int, double> PlayerStatsInit = new Dictionary<int, double>();
        /// <summary>
        /// Stat modifier id to the first stat it targets (StatsMetadata), as the client links a
        /// modifier to a resource.
        /// </summary>
        public readonly Dictionary<int, int> ModifierTargets = new Dictionary<int, int>();
        /// <summary>
        /// GameConfig's resources: their possessed, capacity and production stat ids.
        /// </summary>
        public readonly List<int[]> Resources = new List<int[]>();
        public int HardCurrencyStatId = 1;
        /// <summary>
        /// A construction with this many seconds left or fewer is finished for free (the client's
        /// free skip); a hard-currency skip or an instant construction is not charged for them.
        /// </summary>
        public int FreeSkipSeconds = 300;
        /// <summary>
        /// Queues a player has without its stat (number of building / research queues) set.
        /// </summary>
        public int BuildingQueues = 1;
        public int ResearchQueues = 1;
        public int BuildingQueuesStatId = 8203;
        public int ResearchQueuesStatId = 8204;

        /// <summary>
        /// The player's number of queues of the stat (with its running buffs), or the default when
        /// the stat is not held.
        /// </summary>
        public static int Queues(World world, PlayerState player, int statId, int fallback)
        {
            double held;
            return world.BuffedStats(player, DateTime.UtcNow).TryGetValue(statId, out held) ? (int)held : fallback;
        }

        public static BuildingRules Load(string dataFolder)
        {
            BuildingRules rules = new BuildingRules();
            string resources = Path.Combine(dataFolder, "Resources");
            using (JsonDocument buildings = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, "BuildingsMetadata.asset"))))
            {
                JsonElement root = buildings.RootElement;
                foreach (JsonElement item in root.GetProperty("BuildingCharacteristics").EnumerateArray())
                {
                    Characteristic characteristic = new Characteristic
                    {
                        Id = Int(item, "_id"),
                        SlotType = Text(item, "_slotType"),
                        MinQuantity = Int(item, "_minQuantity"),
                        MaxQuantity = Int(item, "_maxQuantity")
                    };
                    rules.Buildings[characteristic.Id] = characteristic;
                }
                foreach (JsonElement item in root.GetProperty("BuildingLevels").EnumerateArray())
                {
                    Level level = ReadLevel(item, "_characteristicId", "_upgradeId", "_constructionTime");
                    rules.BuildingLevels[level.Id] = level;
                }
                foreach (JsonElement item in root.GetProperty("MainBaseSlots").EnumerateArray())
                    rules.Slots[Int(item, "_id")] = Text(item, "_slotType");
                foreach (JsonElement item in root.GetProperty("MainBaseSlotsInit").EnumerateArray())
                    rules.InitialBuildings[Int(item, "_id")] = Int(item, "_buildingId");
            }
            using (JsonDocument stats = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, "StatsMetadata.asset"))))
            {
                foreach (JsonElement item in stats.RootElement.GetProperty("PlayerStatsInit").EnumerateArray())
                    rules.PlayerStatsInit[Int(item, "_id")] = item.GetProperty("_value").GetDouble();
                foreach (JsonElement item in stats.RootElement.GetProperty("StatModifiers").EnumerateArray())
                    rules.ModifierTargets[Int(item, "_id")] = Int(item.GetProperty("TargetWods")[0], "TargetWodId");
            }
            using (JsonDocument config = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataFolder, "StreamingAssets", "Standalone", "__essentialfiles__", "assetbundles", "GameConfig.asset"))))
                foreach (JsonElement item in config.RootElement.GetProperty("GameConfig").GetProperty("Resources").EnumerateArray())
                    rules.Resources.Add(new[] { Int(item, "PossessedId"), Int(item, "Capacity"), Int(item, "Production") });
            using (JsonDocument research = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, "ResearchMetadata.asset"))))
            {
                foreach (JsonProperty table in research.RootElement.EnumerateObject())
                {
                    if (!table.Name.EndsWith("Levels"))
                        continue;
                    foreach (JsonElement item in table.Value.EnumerateArray())
                    {
                        Level level = ReadLevel(item, "_targetCharacteristicWodId", "_nextResearchLevelWodId", "_researchTime");
                        rules.ResearchLevels[level.Id] = level;
                    }
                }
            }
            return rules;
        }

        /// <summary>
        /// Data/ of the checkout the server runs from.
        /// </summary>
        public static string FindData()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Data", "Resources")))
                    return Path.Combine(dir.FullName, "Data");
            return "Data";
        }

        public Level FirstResearchLevel(int characteristicId)
        {
            foreach (Level level in ResearchLevels.Values)
                if (level.CharacteristicId == characteristicId && level.Number == 1)
                    return level;
            return null;
        }

        public Level PreviousBuildingLevel(int levelId)
        {
            foreach (Level level in BuildingLevels.Values)
                if (level.NextId == levelId)
                    return level;
            return null;
        }

        private static Level ReadLevel(JsonElement item, string characteristic, string next, string seconds)
        {
            Level level = new Level
            {
                Id = Int(item, "_id"),
                CharacteristicId = Int(item, characteristic),
                Number = Int(item, "_level"),
                NextId = item.TryGetProperty(next, out JsonElement nextId) ? nextId.GetInt32() : -1,
                Seconds = Int(item, seconds)
            };
            if (item.TryGetProperty("_costs", out JsonElement costs))
                foreach (JsonElement cost in costs.EnumerateArray())
                    level.Costs[Int(cost, "_id")] = cost.GetProperty("_quantity").GetDouble();
            if (item.TryGetProperty("_rewards", out JsonElement rewards))
                foreach (JsonElement reward in rewards.EnumerateArray())
                    level.Rewards[Int(reward, "_id")] = reward.GetProperty("_quantity").GetDouble();
            if (item.TryGetProperty("_requirements", out JsonElement requirements))
                foreach (JsonElement requirement in requirements.EnumerateArray())
                    level.Requirements.Add(Int(requirement, "_targetId"));
            if (item.TryGetProperty("_abilities", out JsonElement abilities))
                foreach (JsonElement ability in abilities.EnumerateArray())
                    level.Abilities[Int(ability, "_id")] = ability.GetProperty("_quantity").GetDouble();
            return level;
        }

        private static int Int(JsonElement item, string name)
        {
            return item.TryGetProperty(name, out JsonElement value) ? value.GetInt32() : 0;
        }

        private static string Text(JsonElement item, string name)
        {
            return item.TryGetProperty(name, out JsonElement value) ? value.GetString() : null;
        }
    }
}
