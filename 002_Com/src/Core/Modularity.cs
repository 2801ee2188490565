using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace Core
{
    /// <summary>
    /// Service locator of the core modules. Systems install their modules while they awake; the
    /// modules count as ready on the next frame, when the ready callbacks run once. A service is
    /// the first installed module that implements the asked type.
    /// </summary>
    public static class Modularity
    {
        private static readonly List<object> _modules = new List<object>();
        private static readonly List<Action> _onReady = new List<Action>();
        private static bool _readyScheduled;

        public static bool Initialized { get; private set; }

        public static T InstallModule<T>() where T : class, new()
        {
            T module = GetService<T>();
            if (module == null)
            {
                module = new T();
                _modules.Add(module);
            }
            ScheduleReady();
            return module;
        }

        public static T GetService<T>() where T : class
        {
            for (int i = 0; i < _modules.Count; i++)
            {
                T service = _modules[i] as T;
                if (service != null)
                    return service;
            }
            return null;
        }

        /// <summary>
        /// Runs the callback when the modules are ready, at once if they already are.
        /// </summary>
        public static void AddOnReadyCallback(Action callback)
        {
            if (Initialized)
            {
                callback();
                return;
            }
            _onReady.Add(callback);
            ScheduleReady();
        }

        private static void ScheduleReady()
        {
            if (Initialized || _readyScheduled)
                return;
            _readyScheduled = true;
            UpdatesManager.AddUpdate(OnFirstUpdate);
        }

        private static void OnFirstUpdate()
        {
            UpdatesManager.RemoveUpdate(OnFirstUpdate);
            Initialized = true;
            Action[] callbacks = _onReady.ToArray();
            _onReady.Clear();
            foreach (Action callback in callbacks)
                callback();
        }
    }
}
