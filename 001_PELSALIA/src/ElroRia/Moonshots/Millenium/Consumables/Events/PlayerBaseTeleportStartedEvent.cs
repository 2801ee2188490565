using ElroRia.Moonshots.Shared;


namespace ElroRia.Moonshots.Millenium.Consumables.Events
{
    /// <summary>
    /// Event to mark start of Player bases teleport
    /// </summary>
    public class PlayerBaseTeleportStartedEvent : GameEvent
    {
        
    }

    /// <summary>
    /// Event to mark end of Player bases teleport
    /// </summary>
    public class TeleportPlayerBaseFinishedEvent : GameEvent
    {
    }
}
