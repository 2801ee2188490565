/*
 * Turns a socket connection error into a monitoring event, adding a numeric sub-type derived from
 * the error code and the error's message text to the fields the base event serializes.
 */
namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Logged when a connection error to the server occurs.
    /// </summary>
    public class NetworkConnectionErrorSplunkEvent : BaseSplunkEvent
    {
        public NetworkConnectionErrorSplunkEvent(Core.Net.ConnectionError errorMessage)
            : base((int)SplunkEventEnum.NetworkConectionErrorEvent)
        {
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// The connection error.
        /// </summary>
        public Core.Net.ConnectionError ErrorMessage { get; set; }

        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();
            // The sub-type goes under "eventType" as a decimal string; for example, a TIMEOUT code
            // serializes as "3001".
            serializedData["eventType"] = GetSubErrorId(ErrorMessage).ToString();
            serializedData["errorMessage"] = ErrorMessage.message;
            return serializedData;
        }

        /// <summary>
        /// Maps the four handled socket error codes to 3001 to 3004 in switch order. Any other code
        /// falls through and returns the initial 0, so unknown errors still serialize, with "0".
        /// </summary>
        private int GetSubErrorId(Core.Net.ConnectionError connectionError)
        {
            int subEventType = 0;
            switch (connectionError.code)
            {
                case Core.Net.SocketConnectionErrors.TIMEOUT:
                    subEventType = 3001;
                    break;
                case Core.Net.SocketConnectionErrors.CONNECT_FAILED:
                    subEventType = 3002;
                    break;
                case Core.Net.SocketConnectionErrors.CLOSED:
                    subEventType = 3003;
                    break;
                case Core.Net.SocketConnectionErrors.INTERNET_NOT_AVAILABLE:
                    subEventType = 3004;
                    break;
            }

            return subEventType;
        }
    }
}
