/*
 * Gives each Splunk event a numeric ID, one block of thousands per kind. The commands timeout
 * event takes 6001, next to the performance event at 6000.
 */
namespace ElroRia.Millenium.Monitoring
{
    public enum SplunkEventEnum
    {
        StartupLoadingEvent = 1000,
        UncaughtExceptionEvent = 2000,
        NetworkConectionErrorEvent = 3000,
        AssetBundleExceptionEvent = 4000,
        NetworkCommandExceptionEvent = 5000,
        PerformanceSplunkEvent = 6000,
        CommandsTimeoutSplunkEvent = 6001,
        SceneLoadedSplunkEvent = 7000,
        WidgetExceptionEvent = 8000
    }
}
