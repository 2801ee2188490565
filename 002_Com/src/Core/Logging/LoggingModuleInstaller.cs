using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace Core.Logging
{
    /// <summary>
    /// Sets up the core logging: each AddUnity adds an output to the engine's log laid out by its
    /// pattern (%logger: the context's type name, %message: the message); Install makes it the
    /// shared Logger implementation.
    /// </summary>
    public sealed class LoggingModuleInstaller : ILog
    {
        public static readonly LoggingModuleInstaller Instance = new LoggingModuleInstaller();

        private readonly List<string> _unityPatterns = new List<string>();

        public LoggingModuleInstaller AddUnity(string pattern)
        {
            _unityPatterns.Add(pattern);
            return this;
        }

        public void Install()
        {
            Logger.SetLoggerImplementation(this);
        }

        public void Log(object message, object context = null)
        {
            foreach (string pattern in _unityPatterns)
                Debug.Log(Layout(pattern, message, context));
        }

        public void LogWarning(object message, object context = null)
        {
            foreach (string pattern in _unityPatterns)
                Debug.LogWarning(Layout(pattern, message, context));
        }

        public void LogError(object message, object context = null)
        {
            foreach (string pattern in _unityPatterns)
                Debug.LogError(Layout(pattern, message, context));
        }

        private static string Layout(string pattern, object message, object context)
        {
            string logger = context == null ? string.Empty : context.GetType().Name;
            return pattern.Replace("%logger", logger).Replace("%message", message == null ? string.Empty : message.ToString());
        }
    }
}
