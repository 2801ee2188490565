/*
 * Lets callers add or remove extra UnityAction callbacks on an object.
 */
using UnityEngine.Events;

namespace ElroRia.Moonshots.Shared
{
    public interface HasAction
    {
        void AddAction(UnityAction additionalAction);
        void RemoveAction(UnityAction actionToRemove);
    }
}
