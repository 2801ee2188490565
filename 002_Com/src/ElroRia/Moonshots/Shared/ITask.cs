/*
 * Timed task contract. A task is identified by a unique string ID, a long per-type ID and a type,
 * and timed by finish time, duration and settable seconds left. It also has display name, labels
 * and icon, ordering through CompareTo, consumable use and a cancel hook.
 */
using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    public interface ITask
    {
        string UniqueId { get; }

        long UniqueIdPerType { get; }

        string Type { get; }

        DateTime FinishTime { get; }

        int SecondsDuration { get; }

        long SecondsLeft { get; set; }

        bool IsFinished { get; }

        int WodItemId { get; }

        string Name { get; }

        string PrimaryLabelText { get; }

        string SecondaryLabelText { get; }

        string IconSprite { get; }

        int CompareTo(ITask other);

        void UseConsumable(Dictionary<int, int> neededConsumables, bool buyAndUse);

        void OnCancel();
    }
}
