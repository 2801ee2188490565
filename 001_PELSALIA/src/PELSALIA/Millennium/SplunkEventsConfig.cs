/*
 * Central tracking configuration asset that decides, event by event, whether tracking is allowed.
 * The first query builds a lookup of the per-type configurations keyed by event id. An event with
 * no configuration is always allowed; otherwise it must be enabled and pass its exclusion pairs.
 * IsAssetValid reports null configuration slots.
 */
namespace PELSALIA.Millennium
{
    using System;
    using System.Collections.Generic;

    using ElroRia.Millenium.Monitoring;

    using ElroRia.Moonshots.Shared;

    using UnityEngine;

    public class SplunkEventsConfig : ScriptableObject, IValidateAssetCallbackReceiver
    {
        public bool TrackInEditor;

        public bool TrackingEnable = true;

        public string SplunkUrl = "https://logging.example";

        [SerializeField]
        private SplunkEventConfigScriptable[] _configs = new SplunkEventConfigScriptable[] { };

        private Dictionary<int, SplunkEventConfigScriptable> _configsDictionary =
            new Dictionary<int, SplunkEventConfigScriptable>();

        public bool IsEventEnabled(BaseSplunkEvent splunkEvent)
        {
            // The lookup is built lazily on first use; if the array is empty it stays empty, and
            // the loop is simply run again on the next call.
            if (_configsDictionary.Count <= 0)
            {
                for (var i = 0; i < _configs.Length; i++)
                {
                    var config = _configs[i];
                    // When two configurations share an id, the one later in the array replaces the
                    // earlier one.
                    _configsDictionary[config.EventId] = config;
                }
            }

            SplunkEventConfigScriptable configScriptable;
            if(_configsDictionary.TryGetValue(splunkEvent.EventId, out configScriptable))
            {
                if (!configScriptable.Enabled)
                {
                    return false;
                }

                return configScriptable.IsEventEnabled(splunkEvent);
            }

            // Event types without a configuration are tracked by default.
            return true;
        }

        public bool IsAssetValid()
        {
            // check for null configs
            for (var i = 0; i < _configs.Length; i++)
            {
                var config = _configs[i];
                if (config == null)
                {
                    // Logs the index of the first null slot and stops there.
                    Debug.LogError(string.Format("config null {0}", i), this);
                    return false;
                }
            }

            return true;
        }
    }
}
