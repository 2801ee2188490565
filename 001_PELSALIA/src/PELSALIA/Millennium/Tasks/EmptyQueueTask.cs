/*
 * Placeholder ITask standing for a queue of the given type that has no task in it. It reports
 * itself finished and has no labels, icon, item id or per-type id. It uses the type string as both
 * name and unique id. It ignores consumable use, cancellation and writes to SecondsLeft.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public class EmptyQueueTask : ITask
    {
        public EmptyQueueTask(string taskType)
        {
            Type = taskType;
            // With FinishTime at DateTime.MaxValue, SecondsLeft stays huge and positive even
            // though IsFinished is true. A Task comparing against it by SecondsLeft therefore
            // orders it after real tasks.
            FinishTime = DateTime.MaxValue;
            SecondsDuration = int.MaxValue;
        }

        public string UniqueId => Type;
        public long UniqueIdPerType => 0;
        public string Type { get; }
        public DateTime FinishTime { get; }
        public int SecondsDuration { get; }

        public long SecondsLeft
        {
            get => (long) Math.Ceiling((FinishTime - DateTime.Now).TotalSeconds);
            set { }
        }

        public bool IsFinished => true;

        public int WodItemId => 0;

        public string Name => Type;

        public string PrimaryLabelText => String.Empty;
        public string SecondaryLabelText => String.Empty;
        public string IconSprite => String.Empty;
        /// <summary>
        /// Placeholders are ordered by type name with ordinal comparison, not by time.
        /// </summary>
        public int CompareTo(ITask other)
        {
            return string.Compare(Type, other.Type, StringComparison.Ordinal);
        }

        public void UseConsumable(System.Collections.Generic.Dictionary<int, int> neededConsumables, bool buyAndUse)
        {
        }

        public void OnCancel()
        {
        }
    }
}
