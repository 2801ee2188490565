/*
 * Field names used as keys in the Splunk event dictionaries and, through them, as form field names
 * in the upload.
 */
namespace ElroRia.Millenium.Monitoring
{
    /// <summary>
    /// Because the serialized dictionary ignores case, two constants that differ only in case would
    /// overwrite each other.
    /// </summary>
    public class SplunkParamConstants
    {
        /// <summary>
        /// Holds the per-class id passed to the BaseSplunkEvent constructor.
        /// </summary>
        public const string ParamEventId = "eventId";

        public const string ParamEventType = "eventType";

        /// <summary>
        /// Set by CommandTimeoutSplunkEvent to the GameCommands name of the timed-out command.
        /// </summary>
        public const string ParamEventName = "eventName";

        public const string ParamEnvironment = "environment";

        public const string ParamBuildNumber = "buildNumber";

        public const string ParamAppVersion = "appVersion";

        public const string ParamSessionId = "sessionId";

        public const string ParamGameId = "gameId";

        public const string ParamSourceStore = "sourceStore";

        public const string ParamPlayerId = "playerId";

        public const string ParamPlayerName = "playerName";

        /// <summary>
        /// Paired with TimeStamp, which is written with at most two decimals.
        /// </summary>
        public const string ParamUtcTimeStamp = "utcTimeStamp";

        public const string ParamDeviceModel = "deviceModel";

        public const string ParamProductModel = "productModel";

        public const string ParamHeapSize = "heapSize";

        public const string ParamDeviceType = "deviceType";

        public const string ParamOperatingSystem = "operatingSystem";

        public const string ParamOperatingVersion = "operatingVersion";

        public const string ParamConnectionType = "connectionType";

        public const string ParamIsOnline = "isOnline";

        public const string ParamGameLanguage = "gameLanguage";

        public const string ParamSystemLanguage = "systemLanguage";

        public const string ParamSecondsSinceRegistration = "secondsSinceRegistration";

        public const string ParamStackTrace = "stackTrace";

        public const string ParamStackTraceShort = "stackTraceShort";

        public const string ParamExceptionName = "exceptionName";

        /// <summary>
        /// AssetBundleExceptionEvent writes "bundleName,error" under this key.
        /// </summary>
        public const string ParamErrorMessage = "errorMessage";

        public const string ParamThreadName = "threadName";

        public const string ParamDeltaTime = "deltaTime";

        public const string ParamBundleState = "bundleState";

        public const string ParamPerformanceFps = "fps";

        public const string ParamPerformanceType = "performanceType";

        public const string ParamPerformanceStateName = "stateName";

        /// <summary>
        /// CommandTimeoutSplunkEvent stores its timeout time here.
        /// </summary>
        public const string ParamPerformanceAdditionInfo = "additionalInfo";

        public const string ParamPerformanceUserLifeSeconds = "userLifeSeconds";

        public const string ParamLoadingBeginState = "loadingBeginState";

        public const string ParamLoadingEndState = "loadingEndState";

        public const string ParamLoadingDurationMilliseconds = "sceneLoadingMilliseconds";
    }
}
