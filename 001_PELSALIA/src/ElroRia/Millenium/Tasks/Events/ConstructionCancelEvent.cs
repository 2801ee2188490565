/*
 * Game event carrying the task to cancel. Set stores it and returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks.Events
{
    public class ConstructionCancelEvent : GameEvent
    {
        public ITask Action { get; protected set; }

        public ConstructionCancelEvent Set(ITask action)
        {
            Action = action;
            return this;
        }
    }
}
