/*
 * Turns in-game events (widget exceptions, command timeouts, scene loads, startup timing,
 * connection failures, asset bundle errors, network command exceptions, performance results) into
 * Splunk events and passes each one to the base Track. Listeners are registered as one chain and
 * cleared together.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Monitoring.Events;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Monitoring
{
    /// <summary>
    /// Concrete handler; CommandSender must be set before any of these events fire, or Track has no
    /// sender to call.
    /// </summary>
    public class BasicSplunkEventHandler : CoreSplunkEventHandler
    {
        public override void AddListeners()
        {
            // Each Add returns the same listener collection, so every subscription below belongs
            // to this handler and RemoveAll can clear them.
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


        private void OnWidgetExceptionEvent(WidgetExceptionEvent eventData)
        {
            Track(new WidgetExceptionSplunkEvent(eventData));
        }

        private void OnCommandTimedOutEvent(CommandTimedOutEvent eventData)
        {
            // Only the command id and timeout time are copied; the Splunk event stores the id as
            // its EventType.
            Track(new CommandTimeoutSplunkEvent(eventData.CommandId, eventData.TimeOutTime));
        }

        private void OnSceneloadedEvent(SceneloadedEvent eventData)
        {
            Track(new SceneLoadedSplunkEvent(eventData.SceneName, eventData.LoadedTime));
        }

        private void OnPerformanceTestResult(PerformanceTestResultEvent eventData)
        {
            Track(new PerformanceSplunkEvent(eventData.Test));
        }

        private void OnNetworkCommandException(NetworkCommandExceptionEvent eventData)
        {
            // The error code is sent as its string form, next to the message text.
            Track(new NetworkCommandExceptionSplunkEvent(eventData.CommandId, eventData.ErrorMessage.Message, eventData.ErrorMessage.Code.ToString()));
        }

        private void OnConnectionFailEvent(ConnectionFailEvent eventData)
        {
            Track(new NetworkConnectionErrorSplunkEvent(eventData.ErrorMessage));
        }

        private void OnStartupLoadingSplunkEvent(StartupLoadingEvent eventData)
        {
            Track(new StartupLoadingSplunkEvent(eventData.DeltaTime));
        }

        private void OnAssetBundleException(AssetBundleDownloadErrorEvent errorEvent)
        {
            Track(new AssetBundleExceptionEvent(errorEvent.Error, errorEvent.AssetBundleName));
        }

        public override void RemoveListeners()
        {
            // Clears every listener added in AddListeners in a single call.
            this.Listeners().RemoveAll();
        }

    }
}
