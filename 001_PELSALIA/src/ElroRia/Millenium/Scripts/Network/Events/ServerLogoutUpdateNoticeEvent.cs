using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Network.Events
{
    /// <summary>
    ///     The event is send when the server has send a logout update request.
    /// </summary>
    public class ServerLogoutUpdateNoticeEvent : GameEvent
    {
        /// <summary>
        ///     Sets the information that is needed for the event.
        /// </summary>
        /// <param name="reason">The logout reason</param>
        public ServerLogoutUpdateNoticeEvent Set(LogoutReason reason)
        {
            Reason = reason;
            return this;
        }

        /// <summary>
        ///     The logout reason.
        /// </summary>
        public LogoutReason Reason { get; private set; }

        /// <summary>
        /// These are the only two reasons a logout notice can carry.
        /// </summary>
        public enum LogoutReason
        {
            LoggedInOnAnotherDevice,
            PlayerBanned
        }
    }
}
