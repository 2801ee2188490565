/*
 * Events that drive the assistance flow. A trigger sends AssistanceClosedEvent with the reason the
 * dialog closed, and the spawner listens for all three events. Set returns the instance so
 * creation and sending fit in one expression.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AssistanceClosedEvent : GameEvent
    {
        public AssistanceClosedReason ClosedReason { get; private set; }

        public AssistanceClosedEvent Set(AssistanceClosedReason closedReason)
        {
            ClosedReason = closedReason;
            return this;
        }
    }

    public class ClearAssistanceTriggersEvent : GameEvent
    {
    }

    public class SpawnAssistanceTriggersEvent : GameEvent
    {
    }
}
