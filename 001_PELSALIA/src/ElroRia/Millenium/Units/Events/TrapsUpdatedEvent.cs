using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
    ///<summary>
    /// Event used when the server sends any updated data regarding the Traps.
    ///</summary>
    public class TrapsUpdatedEvent : GameEvent
    {
        /// <summary>
        /// Carries no data; listeners read the current trap state from the trap system.
        /// </summary>
        public TrapsUpdatedEvent()
        {
        }
    }
}
