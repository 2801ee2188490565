/*
 * Per-event-type tracking settings stored as a Unity asset: a switch and a list of key and
 * substring pairs that suppress a matching event. The numeric id is refreshed from the chosen enum
 * value whenever Unity serializes the asset, and SplunkEventsConfig looks configurations up by
 * that id.
 */
namespace PELSALIA.Millennium
{
    using System;

    using ElroRia.Millenium.Monitoring;

    using ElroRia.Moonshots.Shared;

    using UnityEngine;

    public class SplunkEventConfigScriptable : ScriptableObject, IValidateAssetCallbackReceiver,
        ISerializationCallbackReceiver
    {
        public SplunkEventEnum SplunkEventType;

        [ReadOnly]
        public int EventId;

        public bool Enabled = true;

        /// <summary>
        /// Each pair names a serialized field and a substring; an event whose field contains the
        /// substring is not tracked.
        /// </summary>
        public KeyValue[] ExcludesIfContains = new KeyValue[] { };

        /// <summary>
        /// Checks the pairs in order and stops at the first match. For example, Key "errorMessage"
        /// with Value "timeout" suppresses an event whose errorMessage is "socket timeout". Because
        /// string.Contains returns true for an empty substring, a pair with an empty Value
        /// suppresses every event that has that key with a non-null value.
        /// </summary>
        public bool IsEventEnabled(BaseSplunkEvent splunkEvent)
        {
            var serializedData = splunkEvent.SerializedData;
            
            for (var i = 0; i < ExcludesIfContains.Length; i++)
            {
                var keyValue = ExcludesIfContains[i];
                string value = null;

                if (serializedData.TryGetValue(keyValue.Key, out value))
                {
                    // Keys the event did not serialize, and null values, never exclude it.
                    if (value != null && value.Contains(keyValue.Value))
                    {
                        return false;
                    }
                }                
            }

            return true;
        }

        public bool IsAssetValid()
        {
            try
            {
                // Enum.Parse accepts numeric strings even when they are not defined members, so
                // the id is also checked against the defined members.
                Enum.Parse(typeof(SplunkEventEnum), EventId.ToString());
                return Enum.IsDefined(typeof(SplunkEventEnum), (SplunkEventEnum)EventId);
            }
            catch (Exception e)
            {
                Debug.LogError(e, this);
                return false;
            }
        }

        /// <summary>
        /// Keeps the read-only id equal to the chosen enum value each time Unity writes the asset.
        /// </summary>
        public void OnBeforeSerialize()
        {
            EventId = (int)SplunkEventType;
        }

        public void OnAfterDeserialize()
        {
        }

        /// <summary>
        /// Serializable so Unity can store the pairs inside the asset.
        /// </summary>
        [Serializable]
        public class KeyValue
        {
            public string Key;

            public string Value;
        }
    }
}
