using PELSALIA.Millennium;
using ElroRia.Millenium.Monitoring.Events;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Monitoring
{
    /// <summary>
    /// Turns in-game monitoring events into Splunk events and passes them to the sender. Every
    /// handler is removed together in RemoveListeners.
    /// </summary>
    public class BasicSplunkEventHandler : CoreSplunkEventHandler
    {
        public override void AddListeners()
        {
            this.Listeners()
                .Add<WidgetExceptionEvent>(OnWidgetExceptionEvent)
                .Add<CommandTimedOutEvent>(OnCommandTimedOutEvent)
                .Add<SceneloadedEvent>(OnSceneloadedEvent)
                .Add<StartupLoadingEvent>(OnStartupLoadingSplunkEvent)
                .Add<ConnectionFailEvent>(OnConnectionFailEvent)
                .Add<AssetBundleDownloadErrorEvent>(OnAssetBundleException)
                .Add<NetworkCommandExceptionEvent>(OnNetworkCommandException)
                .Add<PerformanceTestResultEvent>(OnPerformanceTestResult);
        }


        private void OnWidgetExceptionEvent(WidgetExceptionEvent obj)
        {
            Track(new WidgetExceptionSplunkEvent(obj));
        }

        /// <summary>
        /// The command id goes into EventType, which the timeout event later shows as a command
        /// name.
        /// </summary>
        private void OnCommandTimedOutEvent(CommandTimedOutEvent obj)
        {
            Track(new CommandTimeoutSplunkEvent(obj.CommandId, obj.TimeOutTime));
        }

        private void OnSceneloadedEvent(SceneloadedEvent obj)
        {
            Track(new SceneLoadedSplunkEvent(obj.SceneName, obj.LoadedTime));
        }

        private void OnPerformanceTestResult(PerformanceTestResultEvent obj)
        {
            Track(new PerformanceSplunkEvent(obj.Test));
        }

        /// <summary>
        /// The error code is sent as its string form, next to the message text.
        /// </summary>
        private void OnNetworkCommandException(NetworkCommandExceptionEvent obj)
        {
            Track(new NetworkCommandExceptionSplunkEvent(obj.CommandId, obj.ErrorMessage.Message, obj.ErrorMessage.Code.ToString()));
        }

        private void OnConnectionFailEvent(ConnectionFailEvent obj)
        {
            Track(new NetworkConnectionErrorSplunkEvent(obj.ErrorMessage));
        }

        private void OnStartupLoadingSplunkEvent(StartupLoadingEvent obj)
        {
            Track(new StartupLoadingSplunkEvent(obj.DeltaTime));
        }

        private void OnAssetBundleException(AssetBundleDownloadErrorEvent errorEvent)
        {
            Track(new AssetBundleExceptionEvent(errorEvent.Error, errorEvent.AssetBundleName));
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

    }
}
