/*
 * Three game events for changing the profile status message: a request, a response and a
 * completion. All properties are read-only outside the constructors.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    public class ProfileStatusChangeRequestEvent : GameEvent
    {
        public string StatusMessage { get; private set; }

        public ProfileStatusChangeRequestEvent(string message)
        {
            StatusMessage = message;
        }
    }    
    
    /// <summary>
    /// Pairs an ErrorMessage with the status text, so a handler can read both from one event.
    /// </summary>
    public class ProfileStatusChangeResponseEvent : GameEvent
    {
        public ErrorMessage Error { get; private set; }
        public string StatusMessage { get; private set; }

        public ProfileStatusChangeResponseEvent(ErrorMessage error, string message)
        {
            Error = error;
            StatusMessage = message;
        }
    }       
    
    public class ProfileStatusChangeCompleteEvent : GameEvent
    {
        public string StatusMessage { get; private set; }

        public ProfileStatusChangeCompleteEvent(string message)
        {
            StatusMessage = message;
        }
    }
}
