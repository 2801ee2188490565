namespace ElroRia.Millenium.Monitoring
{
    /// <summary>
    /// Constants used for sending Splunk events.
    /// </summary>
    public class MilleniumParamConstants
    {
        /// <summary>
        /// Param for command Id.
        /// </summary>
        public const string ParamCommandId = "commandId";

        /// <summary>
        /// Param for response error code.
        /// </summary>
        public const string ParamResponseErrorCode = "responseErrorCode";

        /// <summary>
        /// Param for last event queue string.
        /// </summary>
        public const string ParamLastEventsQueue = "lastEventsQueue";
    }
}
