/*
 * Base class for monitoring events sent to Splunk. Each instance carries common player, device,
 * build and session fields, and Serialize turns them into a string dictionary keyed by
 * SplunkParamConstants. Subclasses add keys by overriding Serialize, narrow sending with
 * CheckTrackingCondition, or limit it to some environments with EnvironmentFilter. SerializedData
 * builds the dictionary once, on first read.
 */
using System.Collections.Generic;

namespace ElroRia.Millenium.Monitoring
{
    public abstract class BaseSplunkEvent
    {
        /// <summary>
        /// Cache for SerializedData; null until it is first read.
        /// </summary>
        private Dictionary<string, string> _serializedData;

        /// <summary>
        /// The id is fixed per event class; subclasses pass their own constant.
        /// </summary>
        protected BaseSplunkEvent(int eventId)
        {
            EventId = eventId;
        }

        public Dictionary<string, string> SerializedData
        {
            // The first read calls Serialize and keeps the result. Properties changed after that
            // point do not reach the cached dictionary, so populate the event before reading it.
            get { return _serializedData ?? (_serializedData = Serialize()); }
        }

        public int GameId { get; set; }

        public Elroria.Core.Tracking.StoreType SourceStore { get; set; }

        public int EventId { get; set; }

        public int EventType { get; set; }

        public string PlayerId { get; set; }

        public string PlayerName { get; set; }

        public double TimeStamp { get; set; }

        public string Environment { get; set; }

        public string GameLanguage { get; set; }

        public string SystemLanguage { get; set; }

        public string AppVersion { get; set; }

        public string BuildNumber { get; set; }

        public int SecondsSinceRegistration { get; set; }

        public string DeviceModel { get; set; }

        public string ProductModel { get; set; }

        public long HeapSize { get; set; }

        public Elroria.Core.Tracking.DeviceType DeviceType { get; set; }

        public string OperatingSystem { get; set; }

        public string OperatingVersion { get; set; }

        public string ConnectionType { get; set; }

        public bool IsOnline { get; set; }

        /// <summary>
        /// Returning false stops Track from sending; OneOffSplunkEvent overrides this to send only
        /// once.
        /// </summary>
        public virtual bool CheckTrackingCondition()
        {
            return true;
        }

        protected virtual Dictionary<string, string> Serialize()
        {
            // Keys are compared ignoring case. Enums are written as their names, and TimeStamp
            // keeps at most two decimals (12.345 becomes "12.35", 12 becomes "12"). Unset string
            // properties stay null, and CoreSplunkMonitoringSystem's LogCoroutine then drops the
            // whole event.
            return new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
            {
                {SplunkParamConstants.ParamGameId, GameId.ToString()},
                {SplunkParamConstants.ParamSourceStore, SourceStore.ToString()},
                {SplunkParamConstants.ParamEventId, EventId.ToString()},
                {SplunkParamConstants.ParamEventType, EventType.ToString()},
                {SplunkParamConstants.ParamPlayerId, PlayerId},
                {SplunkParamConstants.ParamPlayerName, PlayerName},
                {SplunkParamConstants.ParamSecondsSinceRegistration, SecondsSinceRegistration.ToString()},
                {SplunkParamConstants.ParamUtcTimeStamp, string.Format("{0:0.##}", TimeStamp)},
                {SplunkParamConstants.ParamEnvironment, Environment},
                {SplunkParamConstants.ParamBuildNumber, BuildNumber},
                {SplunkParamConstants.ParamAppVersion, AppVersion},
                {SplunkParamConstants.ParamDeviceModel, DeviceModel},
                {SplunkParamConstants.ParamProductModel, ProductModel},
                {SplunkParamConstants.ParamHeapSize, HeapSize.ToString()},
                {SplunkParamConstants.ParamDeviceType, DeviceType.ToString()},
                {SplunkParamConstants.ParamOperatingSystem, OperatingSystem},
                {SplunkParamConstants.ParamOperatingVersion, OperatingVersion},
                {SplunkParamConstants.ParamConnectionType, ConnectionType},
                {SplunkParamConstants.ParamIsOnline, IsOnline.ToString()},
                {SplunkParamConstants.ParamGameLanguage, GameLanguage},
                {SplunkParamConstants.ParamSystemLanguage, SystemLanguage}
            };
        }

        /// <summary>
        /// Bit flags that are ANDed with the bit for the current environment; All lets the event
        /// pass in every environment.
        /// </summary>
        public virtual SplunkEnvironmentFilterEnum EnvironmentFilter()
        {
            return SplunkEnvironmentFilterEnum.All;
        }
    }
}
