// Stand-in for the game's server: what it keeps of one player's base: the building in each slot,
// the researches done and the construction and research tasks running.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        public class TimedTask
        {
            public long Id;
            public int SlotId;
            /// <summary>
            /// The building or research level the task ends with.
            /// </summary>
            public BuildingRules.Level Target;
            /// <summary>
            /// The building level the slot held before (-1: empty); 0 for research.
            /// </summary>
            public int PreviousWodId;
            public Dictionary<int, double> Paid;
            public DateTime Start;
            public DateTime End;
            /// <summary>Whether the player asked its alliance's help for the task (asked once).</summary>
            public bool HelpAsked;

            public int SecondsUntilEnd(DateTime now)
            {
                return Math.Max(0, (int)Math.Ceiling((End - now).TotalSeconds));
            }
        }

        /// <summary>
        /// Null until the base is first used; then filled with the initial buildings and resources.
        /// </summary>
        public Dictionary<int, int> Buildings;
        /// <summary>
        /// Research characteristic id to the level id reached.
        /// </summary>
        public readonly Dictionary<int, int> Researches = new Dictionary<int, int>();
        public readonly List<TimedTask> BuildingTasks = new List<TimedTask>();
        public readonly List<TimedTask> ResearchTasks = new List<TimedTask>();
        /// <summary>
        /// When the base's stabilizers are repaired (the stabilize cheat sets it).
        /// </summary>
        public DateTime BaseStabilizedAt;
        /// <summary>
        /// When the resources the buildings produce were last counted.
        /// </summary>
        public DateTime ResourcesCounted;
    }
}
