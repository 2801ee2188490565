/*
 * Declares info, warning and error log methods, each taking a message and an optional context
 * object.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface ILog
    {
        void Log(object message, object context = null);
        void LogWarning(object message, object context = null);
        void LogError(object message, object context = null);
    }
}
