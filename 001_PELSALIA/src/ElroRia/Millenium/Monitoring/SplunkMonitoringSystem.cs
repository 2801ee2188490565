/*
 * Monitoring system that feeds uncaught exceptions into tracking and fills every outgoing event
 * with player, device and build details. On wake it subscribes to Unity's log callback and hands
 * itself to each event handler component on the same object as their command sender; OnDestroy
 * undoes both steps. Exceptions arriving through the log callback become
 * UncaughtExceptionSplunkEvents sent through Track, and Populate stamps each event's common
 * fields. The performance helper registers itself here once it awakes.
 */
namespace ElroRia.Millenium.Monitoring
{
    using PELSALIA.Millennium;

    using Elroria.Core.Tracking;

    using Moonshots.CoreTracking;

    using Moonshots.Shared;

    using UnityEngine;

    using Tests;

    using Events;

    using StackTrace = System.Diagnostics.StackTrace;

    public class SplunkMonitoringSystem : CoreSplunkMonitoringSystem
    {
        public PerformanceMonitoringHelper PerformanceMonitoringHelper;
        
        public override void AwakeSystem()
        {
            base.AwakeSystem();
            // Listeners are added only after the base system has woken.
            AddListeners();
        }

        private void AddListeners()
        {
            // This is a static event, so the subscription has to be removed again in
            // RemoveListeners or it would keep calling this instance after it is destroyed.
            Application.logMessageReceived += this.ApplicationLogCallback;

            var eventHandlers = GetComponents<CoreSplunkEventHandler>();
            for (int i = 0; i < eventHandlers.Length; ++i)
            {
                eventHandlers[i].CommandSender = this;
                // Each handler receives this system as its sender before its listeners are added,
                // so it already has a sender when it handles its first event.
                eventHandlers[i].AddListeners();
            }
        }

        private void RemoveListeners()
        {
            Application.logMessageReceived -= this.ApplicationLogCallback;

            var eventHandlers = GetComponents<CoreSplunkEventHandler>();
            for (int i = 0; i < eventHandlers.Length; ++i)
            {
                eventHandlers[i].CommandSender = null;
                eventHandlers[i].RemoveListeners();
            }
        }

        private void OnDestroy()
        {
            this.RemoveListeners();
        }
        
        // handle uncaught exceptions
        void ApplicationLogCallback(string exceptionName, string stackTrace, LogType type)
        {
            // Only exception entries are tracked; errors, warnings and plain logs are ignored.
            if (type == LogType.Exception)
            {
                var lastEventString = Systems.Get<MillenniumEventsSystem>().GetLastEventsString();

                // The text before the first colon is the short name; "NullReferenceException:
                // Object reference not set" gives "NullReferenceException", while the full text
                // goes into additionalInfo.
                var expNameSplit = exceptionName.Split(':');
                var shortExpName = expNameSplit[0];
                // When Unity supplies no stack trace, the trace of the current call is captured
                // here instead, after which every '&' is replaced with '_'.
                stackTrace = string.IsNullOrEmpty(stackTrace) ? new StackTrace().ToString() : stackTrace;
                stackTrace = string.IsNullOrEmpty(stackTrace) ? stackTrace : stackTrace.Replace('&', '_');
                var errorEvent = new UncaughtExceptionSplunkEvent(
                    shortExpName,
                    stackTrace,
                    lastEventString,    
                    exceptionName);

                Track(errorEvent);
            }
        }

        override public void Populate(BaseSplunkEvent baseEvent)
        {
            // Player id and name come from the save system; if nothing was loaded they stay at 0
            // and the empty string.
            baseEvent.GameId = (int)GameId.MILLENNIUM; 
            baseEvent.SourceStore = this.StoreId;
            long playerId = 0;
            Systems.Get<ISave>().Load<long>("PlayerId", ref playerId);
            baseEvent.PlayerId = playerId.ToString();

            var playerName = string.Empty;
            var save = Systems.Get<ISave>();
            save.Load<string>("PlayerName", ref playerName);
            baseEvent.PlayerName = playerName;

            // Registration time is always 0, the environment is always "Release", the build number
            // is always empty and every event is marked online.
            baseEvent.SecondsSinceRegistration = 0;
            baseEvent.TimeStamp = TimestampUtil.CurrentTime;
            baseEvent.Environment = "Release";
            baseEvent.AppVersion = Application.version;
            baseEvent.BuildNumber = string.Empty;
            baseEvent.DeviceModel = ProductValueHelper.DeviceModel;
            baseEvent.HeapSize = TrackingInfoHelper.DavlikHeapSize;
            baseEvent.DeviceType = (DeviceType)TrackingInfoHelper.GetDeviceType();
            baseEvent.ProductModel = ProductModel;
            baseEvent.OperatingSystem = OSHelper.OS;
            baseEvent.OperatingVersion = OSHelper.Version;
            baseEvent.ConnectionType = TrackingInfoHelper.GetConnectionType();
            baseEvent.IsOnline = true;
            baseEvent.GameLanguage = TrackingInfoHelper.GameLanguage();
            baseEvent.SystemLanguage = TrackingInfoHelper.SystemLanguage();
        }

        /// <summary>
        /// Always reports the Steam store, whatever the platform.
        /// </summary>
        protected StoreType StoreId
        {
            get { return StoreType.STEAM; }
        }

        private string ProductModel
        {
            get { return SystemInfo.deviceModel; }
        }

        public void SetPerformanceMoinitoringHelper(PerformanceMonitoringHelper monitoringHelper)
        {
            this.PerformanceMonitoringHelper = monitoringHelper;
        }
    }
}
