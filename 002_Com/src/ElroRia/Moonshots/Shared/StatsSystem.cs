namespace ElroRia.Moonshots.Shared {
    using System.Collections.Generic;
    using UnityEngine;


    /// <summary>
    /// Holds the player stat table and merges server updates into it, keeping existing stat objects
    /// where possible.
    /// </summary>
    public abstract class StatsSystem : MonoBehaviour, ISystem {
        protected readonly Dictionary<int, IValueStat> _stats = new Dictionary<int, IValueStat>();

        /// <summary>
        /// Stores Time.realtimeSinceStartup at each stat's last server update.
        /// </summary>
        protected Dictionary<int, float> _statsLastUpdateTime = new Dictionary<int, float>();

        /// <summary>
        /// Name lookup ignores case, so "Gold" and "gold" resolve to the same id.
        /// </summary>
        protected readonly Dictionary<string, int> _statsbyName = new Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);

        public virtual void AwakeSystem() {
            EventsManager.AddListener<ServerStatsUpdatedEvent>(OnServerStatsUpdatedEvent);
        }

        public virtual void PostAwakeSystem() {
        }

        protected virtual void OnDestroy() {
            EventsManager.RemoveListener<ServerStatsUpdatedEvent>(OnServerStatsUpdatedEvent);
        }

        protected abstract void InitStats();

        protected abstract void InitResources();

        public bool GetStatLastTimeUpdatedById(int id, out float lastTimeUpdated) {
            return _statsLastUpdateTime.TryGetValue(id, out lastTimeUpdated);
        }

        /// <summary>
        /// Gets the stat by name. 
        /// </summary>
        /// <param name="statName">Name of the stat.</param>
        /// <returns>
        /// The Stat if found, otherwise null. If null try to get it later via GetStatById because stats can be added later at runtime.
        /// If still null the name might just be wrong, make sure you entered the name correct in ID Tables.
        /// </returns>
        public IValueStat GetStatByName(string statName) {
            int id;
            if (_statsbyName.TryGetValue(statName, out id)) {
                return GetStatById(id);
            }
            return null;
        }

        /// <summary>
        /// Gets the value of a stat
        /// </summary>
        /// <returns>
        /// The Stat or null if not found. If null try to get it later because stats can be added later at runtime.
        /// </returns>
        public IValueStat GetStatById(int id) {
            IValueStat stat = null;
            _stats.TryGetValue(id, out stat);
            return stat;
        }

        public abstract double GetResourceStatValueByWodId(int costWodId);

        /// <summary>
        /// Gets the value of a stat. Perfect for hooking up bindings
        /// </summary>
        /// <returns>
        /// The value or 0 if not found. Do not use GetStatValueById() == 0 to check if a stat exists because it might actually be zero.
        /// </returns>
        public double GetStatValueById(int id) {
            // Returns 0 for missing stats, so a 0 result cannot show whether the stat exists.
            IValueStat stat = GetStatById(id);
            return stat == null ? 0 : stat.Value;
        }

        public abstract IItemWod GetStatWodById(int id);

        private void OnServerStatsUpdatedEvent(ServerStatsUpdatedEvent eventData) {
            // Empty or null updates send no StatsUpdatedEvent.
            if(eventData.Stats == null || eventData.Stats.Count ==0) {
                return;
            }

            for(int i = 0; i < eventData.Stats.Count; i++) {
                var serverStat = eventData.Stats[i];
                int statId = serverStat.Id;
                // Existing stat objects are updated in place, so references already handed out see
                // the new value; unknown ids take the server object itself.
                if(_stats.ContainsKey(statId)) {
                    _stats[statId].Value = serverStat.Value;
                } else {
                    _stats[statId] = serverStat;
                }

                _statsLastUpdateTime[statId] = Time.realtimeSinceStartup;
            }

            // Resources are refreshed before the event goes out, so listeners see consistent
            // values.
            UpdateResources(_stats);
            // Sends the live dictionary itself, so listeners must not modify it or keep it
            // expecting a snapshot.
            EventsManager.SendEvent(new StatsUpdatedEvent().Set(_stats));
        }

        protected abstract void UpdateResources(Dictionary<int, IValueStat> stats);
    }
}
