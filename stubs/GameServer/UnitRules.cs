// Stand-in for the game's server: its balancing of units, traps, the hospital, hero equipment
// and crafting, as the server keeps it (a few entries; tests may change them). The ids are those
// of the client's shipped balancing data.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class UnitRules
    {
        public class CombatAsset
        {
            public int WodId;
            /// <summary>
            /// Resource stat id to the amount one unit costs.
            /// </summary>
            public Dictionary<int, long> Costs = new Dictionary<int, long>();
            public int SecondsPerUnit;
            public Dictionary<int, long> HealingCosts = new Dictionary<int, long>();
            public int HealingSecondsPerUnit;
            /// <summary>
            /// What one adds to the player's might: its might ability (stat 100205) in the balancing.
            /// </summary>
            public long Might;
        }

        public class Recipe
        {
            /// <summary>
            /// The equipment level wod id the client asks to manufacture.
            /// </summary>
            public int EquipmentLevelWodId;
            public int SlotWodId;
            public Dictionary<int, long> Costs = new Dictionary<int, long>();
            /// <summary>
            /// The materials the recipe takes, of the lowest quality (the balancing's MaterialCosts): a crafting
            /// takes as many, of any material the player holds; a crate's equipment is made of these.
            /// </summary>
            public List<int> Materials = new List<int>();
            public int Seconds;
            public long Might;
        }

        public class Material
        {
            public int WodId;
            public int Quality;
            /// <summary>
            /// The material of the next quality that fusing this one gives; 0 when it fuses no further.
            /// </summary>
            public int FusesInto;
            /// <summary>
            /// What one of it adds to a fusion, and what a fusion into it costs (the balancing's
            /// FusionValue and FusionCosts).
            /// </summary>
            public int FusionValue;
            public int FusionCost;
        }

        public class HeroSkillLevel
        {
            public int LevelWodId;
            public int CharacteristicWodId;
            public int Level;
            /// <summary>
            /// The level wod id an upgrade leads to; 0 at the last level.
            /// </summary>
            public int Next;
            /// <summary>
            /// The stat modifier the level gives and its value (HeroMetadata's Abilities).
            /// </summary>
            public int ModifierId;
            public double Value;
        }

        public int HardCurrencyStatId = 1;
        /// <summary>
        /// The hero's unspent skill points; a skill level takes one.
        /// </summary>
        public int HeroSkillPointsStatId = 580002;
        public int HeroExperienceStatId = 580001;
        /// <summary>
        /// The hero's levels (HeroMetadata's HeroLevels), lowest first: the level wod id, the
        /// experience it needs and the skill points it gives once reached.
        /// </summary>
        public readonly List<double[]> HeroLevels = new List<double[]> { new double[] { 5701, 0, 0 }, new double[] { 5702, 100, 1 }, new double[] { 5703, 300, 1 } };
        /// <summary>
        /// The hospital's building (BuildingSystemHelper's HospitalCharacteristicId): a player who
        /// has one keeps the units lost in a fight there, wounded.
        /// </summary>
        public int HospitalCharacteristicId = 3005;
        /// <summary>
        /// The player's stats a revival's healing costs are multiplied by, as the client's
        /// UnitsSystem does (healing cost reduction by equipment and by research).
        /// </summary>
        public int HealingCostByEquipmentStatId = 8102;
        public int HealingCostByResearchStatId = 8101;
        public int TrainingQueues = 1;
        /// <summary>
        /// The base's stats that cap one training order, and the traps held and being built.
        /// </summary>
        public int TrainingCapacityStatId = 1011002;
        public int TrapCapacityStatId = 340006;
        /// <summary>
        /// The stat of how many pieces of equipment the player may hold, the one being made included.
        /// </summary>
        public int EquipmentInventorySizeStatId = 8302;
        /// <summary>
        /// The stat every fusion value is multiplied by.
        /// </summary>
        public int FusionValueCoefStatId = 8305;

        /// <summary>
        /// The base's stats of units, traps and crafting a new player starts with (the server derives
        /// them from buildings and research): training capacity, trap capacity, training speed, trap
        /// production speed, healing speed, the hospital's capacity; the blueprint level, equipment
        /// inventory size, crafting speed and cost, the fusion value coefficients (all materials, another material of the family).
        /// </summary>
        public readonly Dictionary<int, double> StartingStats = new Dictionary<int, double>
        {
            { 1011002, 10 }, { 340006, 10 }, { 1011001, 1 }, { 1011035, 1 }, { 8103, 1 }, { 340043, 50 },
            { 8307, 1 }, { 8302, 10 }, { 8303, 1 }, { 8304, 1 }, { 8305, 1 }, { 8306, 0.5 }
        };

        public readonly Dictionary<int, CombatAsset> Units = new Dictionary<int, CombatAsset>
        {
            { 101, new CombatAsset { WodId = 101, Costs = { { 10, 20 }, { 11, 10 } }, SecondsPerUnit = 6, HealingCosts = { { 10, 5 } }, HealingSecondsPerUnit = 2, Might = 3 } },
            { 102, new CombatAsset { WodId = 102, Costs = { { 10, 40 }, { 11, 30 } }, SecondsPerUnit = 12, HealingCosts = { { 10, 10 } }, HealingSecondsPerUnit = 4, Might = 6 } }
        };

        public readonly Dictionary<int, CombatAsset> Traps = new Dictionary<int, CombatAsset>
        {
            { 201, new CombatAsset { WodId = 201, Costs = { { 10, 30 } }, SecondsPerUnit = 10, Might = 2 } }
        };

        public readonly Dictionary<int, Recipe> Recipes = new Dictionary<int, Recipe>
        {
            { 401, new Recipe { EquipmentLevelWodId = 401, SlotWodId = 301, Costs = { { 10, 100 } }, Materials = { 501, 501 }, Seconds = 60, Might = 50 } }
        };

        public readonly Dictionary<int, Material> Materials = new Dictionary<int, Material>
        {
            { 501, new Material { WodId = 501, Quality = 1, FusesInto = 502, FusionValue = 1 } },
            { 502, new Material { WodId = 502, Quality = 2, FusionValue = 4, FusionCost = 3 } }
        };

        public readonly Dictionary<int, HeroSkillLevel> HeroSkillLevels = new Dictionary<int, HeroSkillLevel>
        {
            { 5911, new HeroSkillLevel { LevelWodId = 5911, CharacteristicWodId = 5901, Level = 1, Next = 5912, ModifierId = 5951, Value = 0.05 } },
            { 5912, new HeroSkillLevel { LevelWodId = 5912, CharacteristicWodId = 5901, Level = 2, ModifierId = 5951, Value = 0.1 } }
        };

        /// <summary>
        /// Crate consumable wod id to what one crate holds: material crates give materials,
        /// equipment crates give equipment of a recipe.
        /// </summary>
        public readonly Dictionary<int, Dictionary<int, long>> MaterialCrates = new Dictionary<int, Dictionary<int, long>>
        {
            { 601, new Dictionary<int, long> { { 501, 2 } } }
        };

        public readonly Dictionary<int, int> EquipmentCrates = new Dictionary<int, int>
        {
            { 602, 401 }
        };

        /// <summary>
        /// The consumable a disassembly takes (0: none), and the share of the recipe's materials it
        /// gives back.
        /// </summary>
        public int DisassembleConsumableWodId = 0;
    }
}
