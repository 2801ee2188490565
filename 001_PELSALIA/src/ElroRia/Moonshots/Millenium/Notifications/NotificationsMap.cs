/*
 * Maps each notification content to a configured entry, which holds an integer id, from an array
 * edited on the asset. On first access the array is copied into a dictionary, and lookups and
 * writes then go only through that dictionary. A missing key yields a new Default entry with id 0
 * instead of null, so callers never need a null check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Millenium.Notifications {
    /// <summary>
    ///     Notification mapping SO 
    /// </summary>
    [Serializable]
    public class NotificationsMap : ScriptableObject {
        /// <summary>
        /// Read only once, when the dictionary is first built, so later edits to this array are not
        /// picked up.
        /// </summary>
        public NotificationMapping[] Mapping;

        private Dictionary<NotificationContent, NotificationMapping> _notificationDictionary;

        private Dictionary<NotificationContent, NotificationMapping> MappingDictionary {
            get {
                if (_notificationDictionary == null) {
                    _notificationDictionary = new Dictionary<NotificationContent, NotificationMapping>();
                    for (int i = 0; i < Mapping.Length; i++) {
                        // If two entries share a notification key, the later one overwrites the
                        // earlier one.
                        _notificationDictionary[Mapping[i].Notification] = Mapping[i];
                    }
                }
                return _notificationDictionary;
            }
        }

        /// <summary>
        ///     Indexer property to locate the mapping entry. If not found returns default mapping.
        /// </summary>
        /// <param name="key">Notification type</param>
        /// <returns>NotificationMapping</returns>
        public NotificationMapping this[NotificationContent key] {
            get {
                NotificationMapping notificationMapping;
                MappingDictionary.TryGetValue(key, out notificationMapping);
                // TryGetValue leaves the out value null on a miss, and a stored null also reaches
                // this fallback.
                if (notificationMapping == null) {
                    // A fresh object is created on every miss, so changes to it are not kept in
                    // the map.
                    notificationMapping = new NotificationMapping() { Notification = NotificationContent.Default, Id = 0 };
                }
                return notificationMapping;
            }
            // Writes only to the dictionary and never to Mapping, so the serialized array stays
            // unchanged.
            set { MappingDictionary[key] = value; }
        }
        [Serializable]
        public class NotificationMapping {
            public NotificationContent Notification;
            public int Id;
        }
    }
}
