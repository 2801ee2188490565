namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Logged when a network command exception occurs.
    /// </summary>
    public class NetworkCommandExceptionSplunkEvent : BaseSplunkEvent
    {
        public NetworkCommandExceptionSplunkEvent(int commandId, string errorMessage, string errorCode)
            : base((int)SplunkEventEnum.NetworkCommandExceptionEvent)
        {
            CommandId = commandId;
            ErrorMessage = errorMessage;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// The id of the command.
        /// </summary>
        public int CommandId { get; set; }

        /// <summary>
        /// The error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The error code.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// The base fields come first, then this event's keys are added on top of them.
        /// </summary>
        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();

            // The key names match MilleniumParamConstants.ParamCommandId and
            // ParamResponseErrorCode, so renaming either one breaks queries that filter on those
            // keys.
            serializedData["commandId"] = CommandId.ToString();
            serializedData["responseErrorCode"] = ErrorCode;
            serializedData["errorMessage"] = ErrorMessage;

            return serializedData;
        }
    }
}
