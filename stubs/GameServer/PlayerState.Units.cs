// Stand-in for the game's server: what it keeps of one player's units, traps, wounded units,
// their tasks, and the player's equipment and materials.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        public class CombatTask
        {
            public long Id;
            public int WodId;
            public long Amount;
            public int SecondsDuration;
            public DateTime EndsAt;
            /// <summary>
            /// Resource stat id to the amount paid, given back on a cancel.
            /// </summary>
            public Dictionary<int, long> Paid = new Dictionary<int, long>();
        }

        public class RevivalTask
        {
            public long Id;
            public Dictionary<int, long> Units = new Dictionary<int, long>();
            public int SecondsDuration;
            public DateTime EndsAt;
            public Dictionary<int, long> Paid = new Dictionary<int, long>();
        }

        public class OwnedEquipment
        {
            public long Id;
            public int LevelWodId;
            public int Quality;
            public long Might;
            /// <summary>
            /// The materials it was made of, given back (in part) when it is taken apart.
            /// </summary>
            public List<int> Materials = new List<int>();
        }

        public class CraftingTask
        {
            public long Id;
            public int LevelWodId;
            public List<int> Materials = new List<int>();
            public int SecondsDuration;
            public DateTime EndsAt;
            public Dictionary<int, long> Paid = new Dictionary<int, long>();
        }

        /// <summary>
        /// Unit wod id to the amount held (ready in the base).
        /// </summary>
        public readonly Dictionary<int, long> Units = new Dictionary<int, long>();
        public readonly Dictionary<int, long> Traps = new Dictionary<int, long>();
        public readonly Dictionary<int, long> Hospitalized = new Dictionary<int, long>();
        public readonly List<CombatTask> UnitTasks = new List<CombatTask>();
        /// <summary>
        /// Traps are built one batch at a time.
        /// </summary>
        public CombatTask TrapTask;
        public RevivalTask HospitalTask;
        /// <summary>
        /// Task ids are unique on the server: an alliance help names a member's task by its id alone.
        /// </summary>
        public static long LastTaskId;

        public readonly Dictionary<long, OwnedEquipment> Equipment = new Dictionary<long, OwnedEquipment>();
        /// <summary>
        /// Equipment ids the hero wears; one a slot.
        /// </summary>
        public readonly List<long> HeroEquipment = new List<long>();
        public readonly Dictionary<int, long> Materials = new Dictionary<int, long>();
        public CraftingTask Crafting;
        /// <summary>
        /// The report of the crafting that ended, until its player is told of it (see CraftingHandlers).
        /// </summary>
        public BattleReportEntry CraftingReport;
        public long LastEquipmentId;

        public static long Held(Dictionary<int, long> amounts, int wodId)
        {
            long amount;
            return amounts.TryGetValue(wodId, out amount) ? amount : 0;
        }

        public static void Add(Dictionary<int, long> amounts, int wodId, long amount)
        {
            long total = Held(amounts, wodId) + amount;
            if (total == 0)
                amounts.Remove(wodId);
            else
                amounts[wodId] = total;
        }

        /// <summary>
        /// Moves what the tasks ended by now made into the held units, traps and equipment. The
        /// client counts a task's time in whole seconds and asks for the base when they run out: a
        /// task in its last second (the answer would give it 1 second left) is over.
        /// </summary>
        public void SettleTasks(DateTime now, UnitRules rules)
        {
            DateTime ended = now.AddSeconds(1);
            for (int i = UnitTasks.Count - 1; i >= 0; i--)
            {
                if (UnitTasks[i].EndsAt > ended)
                    continue;
                Add(Units, UnitTasks[i].WodId, UnitTasks[i].Amount);
                UnitTasks.RemoveAt(i);
            }
            if (TrapTask != null && TrapTask.EndsAt <= ended)
            {
                Add(Traps, TrapTask.WodId, TrapTask.Amount);
                TrapTask = null;
            }
            if (HospitalTask != null && HospitalTask.EndsAt <= ended)
            {
                foreach (KeyValuePair<int, long> unit in HospitalTask.Units)
                    Add(Units, unit.Key, unit.Value);
                HospitalTask = null;
            }
            if (Crafting != null && Crafting.EndsAt <= ended)
            {
                // What was made is told of by a crafting report, whose details are the equipment.
                OwnedEquipment made = MakeEquipment(rules, rules.Recipes[Crafting.LevelWodId], Crafting.Materials);
                CraftingReport = new BattleReportEntry
                {
                    Details = new Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice(), At = now, Equipment = CraftingHandlers.ToProto(made),
                    Header = new Com.Elroria.Millennium.Protobuf.Mail.ReportMail { Id = "crafting-" + made.Id, Type = Com.Elroria.Millennium.Protobuf.Mail.ReportType.CraftingComplete }
                };
                Reports.Add(CraftingReport);
                Crafting = null;
            }
        }

        /// <summary>
        /// The best material used sets the equipment's quality.
        /// </summary>
        public OwnedEquipment MakeEquipment(UnitRules rules, UnitRules.Recipe recipe, List<int> materials)
        {
            int quality = Quality(rules, materials);
            OwnedEquipment equipment = new OwnedEquipment
            {
                Id = ++LastEquipmentId,
                LevelWodId = recipe.EquipmentLevelWodId,
                Quality = quality,
                Might = recipe.Might * quality,
                Materials = new List<int>(materials)
            };
            Equipment[equipment.Id] = equipment;
            return equipment;
        }

        /// <summary>The quality of what the materials make: their best, at least 1.</summary>
        public static int Quality(UnitRules rules, List<int> materials)
        {
            int quality = 1;
            foreach (int material in materials)
            {
                UnitRules.Material rule;
                if (rules.Materials.TryGetValue(material, out rule))
                    quality = Math.Max(quality, rule.Quality);
            }
            return quality;
        }
    }
}
