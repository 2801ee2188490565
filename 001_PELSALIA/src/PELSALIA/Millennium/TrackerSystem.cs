/*
 * Owns one shared tracker per data type and wires them to the game. Server and world map update
 * events feed SetTrackables, and each tracker's OnUpdate is forwarded to the ITrackerUpdateHandler
 * objects that added references. A repeating update handler runs CleanUp on all trackers. Callers
 * use Get, AddReference and RemoveReference with the data type as T. AwakeSystem must run first,
 * since the other methods read _trackers.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class TrackerSystem : MonoBehaviour, ISystem {
        private const float CLEANUP_FREQUENCY = 90f;

        /// <summary>
        /// Keyed by the exact data type: GetTracker looks up typeof(T), so a T not listed in
        /// AddTrackers, or a subclass of one, finds nothing.
        /// </summary>
        private Dictionary<Type, ISharedReferenceCountedTracker<long>> _trackers;
        private UpdateHandler _updateHandler;

        #region ISystem

        public void AwakeSystem() {
            // Trackers must exist before AddListeners subscribes to their events.
            AddTrackers();
            AddListeners();
        }

        public void PostAwakeSystem() { }

        #endregion

        private void OnDestroy() {
            RemoveListeners();
            // Clear also drops the OnTrackerUpdate subscriptions added in AddListeners.
            foreach (var tracker in _trackers.Values) {
                tracker.Clear();
            }
        }

        protected void AddListeners() {
            foreach (var tracker in _trackers) {
                tracker.Value.OnUpdate += OnTrackerUpdate;
            }

            // CleanUp is scheduled with CLEANUP_FREQUENCY, so data stored for ids that nobody
            // references is purged on that schedule.
            _updateHandler = this.CreateUpdateHandler(CleanUp, CLEANUP_FREQUENCY);
            _updateHandler.StartUpdate(0);

            AddTrackedListeners();
        }

        protected void RemoveListeners() {
            _updateHandler.StopUpdate();
            this.Listeners().RemoveAll();
        }

        private void CleanUp() {
            foreach (var tracker in _trackers.Values) {
                tracker.CleanUp();
            }
        }

        private SharedReferenceCountedTracker<long, T> GetTracker<T>() {
            ISharedReferenceCountedTracker<long> tracker;
            _trackers.TryGetValue(typeof(T), out tracker);
            // Returns null for an unregistered type. Every caller checks for null, so such calls
            // do nothing or return default.
            return tracker as SharedReferenceCountedTracker<long, T>;
        }

        private void SetTrackables<T>(List<T> trackables) {
            SharedReferenceCountedTracker<long, T> tracker = GetTracker<T>();
            if (tracker != null) {
                tracker.SetTrackables(trackables);
            }
        }

        #region public interface

        /// Get the trackable.
        /// Returns default T if it is not in the tracker
        public T Get<T>(long id) {
            T retVal = default(T);
            SharedReferenceCountedTracker<long, T> tracker = GetTracker<T>();
            if (tracker != null) {
                retVal = tracker.GetTrackable(id);
            }

            return retVal;
        }

        /// Add a reference count for the specified trackable. handler will be called
        /// if this trackable updates.
        /// referenceId will be included in the call but has no functional purpose
        public void AddReference<T>(long id, ITrackerUpdateHandler handler, long referenceId) {
            // handler becomes the group key and referenceId the reference. If handler H adds 5 and
            // 7 for player 42, a later change to player 42's Name calls H.OnTrackedUpdate with {5,
            // 7}.
            SharedReferenceCountedTracker<long, T> tracker = GetTracker<T>();
            if (tracker != null) {
                tracker.AddReference(id, handler, referenceId);
            }
        }

        /// Remove a reference count for the specified trackable. See AddReference.
        public void RemoveReference<T>(long id, ITrackerUpdateHandler handler, long referenceId) {
            SharedReferenceCountedTracker<long, T> tracker = GetTracker<T>();
            if (tracker != null) {
                tracker.RemoveReference(id, handler, referenceId);
            }
        }

        #endregion

        private void OnTrackerUpdate(Dictionary<object, HashSet<long>> references) {
            foreach (var reference in references) {
                // Groups that are not an ITrackerUpdateHandler are skipped; references added
                // through this class always use one.
                var handler = reference.Key as ITrackerUpdateHandler;
                if (handler != null) {
                    handler.OnTrackedUpdate(reference.Value);
                }
            }
        }

        // Add your trackers here.
        private void AddTrackers() {
            // Each key must be the type that event data and callers use as T, since SetTrackables
            // and GetTracker match on it exactly.
            _trackers = new Dictionary<Type, ISharedReferenceCountedTracker<long>>
            { { typeof(Player), new SharedPlayerTracker() }
            , { typeof(Alliance), new SharedAllianceTracker() }
            , { typeof(BaseDefenseCapacity), new SharedBaseDefenseCapacityTracker() }
            , { typeof(WorldMapPlayerInfo), new SharedWorldMapPlayerInfoTracker() }
            };
        }

        private void AddTrackedListeners() {
            // Each event's list sets T for SetTrackables. The single world map info is wrapped in
            // a list, and alliance member entries are reduced to their Player so they update the
            // player tracker.
            this.Listeners()
                .Add<ServerPlayersUpdateEvent>(data => { SetTrackables(data.Players); })
                .Add<ServerAlliancesUpdateEvent>(data => { SetTrackables(data.Alliances); })
                .Add<ServerBaseDefenseCapacityUpdateEvent>(data => { SetTrackables(data.BaseDefenseCapacities); })
                .Add<WorldMapPlayerInfoUpdatedEvent>(data => { SetTrackables(new List<WorldMapPlayerInfo> { data.WorldMapPlayerInfo }); })
                .Add<ServerAllianceMembersUpdatedEvent>(data => { SetTrackables(data.AllianceMembers.ConvertAll(allianceMember => allianceMember.Player)); });
        }
    }
}
