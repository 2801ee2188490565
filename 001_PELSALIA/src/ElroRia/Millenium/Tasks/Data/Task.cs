/*
 * Abstract base for timed tasks built from a protobuf duration message. Time is held as an
 * absolute FinishTime. SecondsLeft reads and writes that time relative to DateTime.Now, IsFinished
 * is derived from it, and CompareTo orders tasks by time remaining. UniqueId is built once from
 * Type and UniqueIdPerType and then cached. Label and icon text come from affix format strings
 * keyed by the lower-cased Type, passed through localization where text is shown.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks.Data
{
    public abstract class Task : ITask
    {
        private string _uniqueId;
        public abstract long UniqueIdPerType { get; }
        public abstract string Name { get; }
        public abstract void UseConsumable(System.Collections.Generic.Dictionary<int, int> neededConsumables,
            bool useHardCurrency);

        public abstract int WodItemId { get; }
        public abstract string SecondaryLabelText { get; }
        public abstract string Type { get; }

        public abstract void OnCancel();

        protected Task(
            Com.Elroria.Millennium.Protobuf.TaskDuration taskDurationData)
        {
            SecondsDuration = taskDurationData.SecondsDuration;

            // A zero or negative duration sets the finish time to now, so the task reads as
            // finished at once. Otherwise the message's remaining seconds set the finish time
            // through the clamping SecondsLeft setter.
            if (taskDurationData.SecondsDuration <= 0)
            {
                FinishTime = DateTime.Now;
            }
            else
            {
                SecondsLeft = taskDurationData.SecondsUntilEnd;
            }
        }

        public string UniqueId
        {
            get
            {
                // Built on first read and cached. Type and UniqueIdPerType must already hold their
                // final values by then, because later changes are not reflected.
                if (_uniqueId == null)
                {
                    _uniqueId = TaskType.CreateUniqueIdFrom(Type, UniqueIdPerType);
                }

                return _uniqueId;
            }
        }

        public DateTime FinishTime { get; private set; }

        public virtual int SecondsDuration { get; protected set; }

        public long SecondsLeft
        {
            // Rounded up, so 0.2 seconds remaining reads as 1. Once FinishTime is more than a
            // second in the past the value turns negative, for example -1.5 seconds reads as -1.
            get => (long) Math.Ceiling((FinishTime - DateTime.Now).TotalSeconds);
            set
            {
                // Clamped to at least 1 second. Setting 0 or a negative value therefore still
                // leaves a task that finishes one second from now, and IsFinished stays false
                // until then.
                var durationToSet = Math.Max(value, 1);
                FinishTime = DateTime.Now.AddSeconds(durationToSet);
            }
        }

        public bool IsFinished => SecondsLeft <= 0;

        public virtual string PrimaryLabelText =>
            Systems.Get<LocalizationSystem>().Text(
                Systems.Get<IAffixesHolder>().Affixes.TaskPrimaryDescriptionName.Format(Type.ToLower()));

        public virtual string IconSprite =>
            Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format(Type.ToLower());

        protected string GetSecondaryLabelText(params object[] parameters) =>
            Systems.Get<LocalizationSystem>().Text(
                Systems.Get<IAffixesHolder>().Affixes.TaskSecondaryDescriptionName.Format(Type.ToLower()),
                parameters);

        public virtual int CompareTo(ITask other)
        {
            return SecondsLeft.CompareTo(other.SecondsLeft);
        }

    }
}
