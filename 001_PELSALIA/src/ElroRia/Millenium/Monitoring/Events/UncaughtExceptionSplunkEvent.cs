namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Event for exceptions that aren't caught.
    /// </summary>
    public class UncaughtExceptionSplunkEvent : BaseSplunkEvent
    {
        /// <summary>
        /// Max length of stack trace to be included in the shortStackTrace param
        /// </summary>
        public const int MAX_STACKTRACE = 256;

        /// <summary>
        /// The full exception message arrives as additionalInfo, and exceptionName holds only the
        /// part before the first ':'.
        /// </summary>
        public UncaughtExceptionSplunkEvent(
            string exceptionName,
            string stackTrace,
            string lastEventsQueue,
            string additionalInfo)
            : base((int)SplunkEventEnum.UncaughtExceptionEvent)
        {
            ExceptionName = exceptionName;
            StackTrace = stackTrace;
            LastEventsQueue = lastEventsQueue;
            AdditionalInfo = additionalInfo;
        }

        /// <summary>
        /// Gets the name of the exception.
        /// </summary>
        public string ExceptionName { get; set; }

        /// <summary>
        /// Gets any additional information associated with the exception.
        /// </summary>
        public string AdditionalInfo { get; set; }

        /// <summary>
        /// Gets the stack trace.
        /// </summary>
        public string StackTrace { get; set; }

        /// <summary>
        /// Gets the last events queue.
        /// </summary>
        public string LastEventsQueue { get; set; }

        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();

            serializedData["exceptionName"] = ExceptionName;
            serializedData["stackTrace"] = StackTrace;
            serializedData["stackTraceShort"] = GetShortStacktrace(StackTrace);
            serializedData["additionalInfo"] = AdditionalInfo;
            serializedData["lastEventsQueue"] = LastEventsQueue;

            return serializedData;
        }

        /// <summary>
        /// Returns null or empty input unchanged. Longer traces are cut to the first 256
        /// characters, e.g. 1000 characters become 256, while shorter ones pass through whole.
        /// </summary>
        public static string GetShortStacktrace(string stacktrace)
        {
            return (string.IsNullOrEmpty(stacktrace) || stacktrace.Length <= UncaughtExceptionSplunkEvent.MAX_STACKTRACE) ? stacktrace : stacktrace.Substring(0, UncaughtExceptionSplunkEvent.MAX_STACKTRACE);
        }
    }
}
