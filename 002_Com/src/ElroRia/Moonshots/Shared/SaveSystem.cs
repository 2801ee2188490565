/*
 * Forwards every save, load, remove and key query to a serialized SaveConfig, which holds the
 * data. AwakeSystem and SetConfig load from the persistent location, and pausing or quitting
 * writes back to it; these steps are skipped while no config is assigned. PostAwakeSystem
 * registers Clear as a debug tool button.
 */
namespace ElroRia.Moonshots.Shared {
    using UnityEngine;


    public class SaveSystem : MoonshotsMonoBehaviour, ISystem, ISave {
        [SerializeField]
        private SaveConfig configuration;

        public void AwakeSystem() {
            // Without a config nothing loads here; the forwarding methods below assume a config
            // has been set.
            if(configuration == null) {
                return;
            }

            LoadDataFromPersistentLocation();
        }

        public void PostAwakeSystem() {
            EventsManager.SendEvent(new AddDebugToolsButton("Save/Clear Data", Clear));
        }

        public bool LoadData() {
            return LoadDataFromPersistentLocation();
        }

        public bool LoadDataFromPersistentLocation() {
            return configuration.LoadData();
        }

        public void Save<T>(string objectId, T data) {
            configuration.Save(objectId, data);
        }

        public bool Load<T>(string objectId, ref T outObject) {
            return configuration.Load(objectId, ref outObject);
        }

        public bool Remove(string objectId) {
            return configuration.Remove(objectId);
        }

        public void SaveToPersistentLocation() {
            configuration.SaveToPersistentLocation();
        }

        public string[] GetAllSavedKeys() {
            return configuration.GetAllSavedKeys();
        }

        [ContextMenu("ResetSaveFile")]
        public void Clear() {
            configuration.Clear();
        }

        public void SetConfig(SaveConfig newConfig) {
            // The outgoing config's data is cleared before the swap, so switching configs wipes
            // what the old one held; then the new one's persisted data is loaded.
            if(configuration != null) {
                Clear();
            }

            configuration = newConfig;
            LoadDataFromPersistentLocation();
        }

        protected virtual void OnApplicationPause(bool pause) {
            if(configuration == null) {
                return;
            }

            SaveToPersistentLocation();
        }

        protected virtual void OnApplicationQuit() {
            if(configuration == null) {
                return;
            }

            SaveToPersistentLocation();
        }
    }
}
