/*
 * Caches one object per long id and records, per id, which references each group holds on it.
 * Incoming objects pass through UpdateTrackable, which stores one only when the subclass's Same
 * finds a difference, and changed objects raise OnUpdate with the interested groups and their
 * references. Entries are created on demand by both data and AddReference, so either may come
 * first. They are dropped when their last reference is removed or when CleanUp finds them
 * unreferenced.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium {
    public abstract class SharedReferenceCountedTracker<TReference, TTrackable> : ISharedReferenceCountedTracker<TReference> {
        protected abstract Func<TTrackable, long> GetId { get; }
        protected abstract Func<TTrackable, TTrackable, bool> Same { get; }  

        /// <summary>
        /// One entry per id: the latest stored object, still default when only references exist,
        /// and its references grouped by a caller-supplied group key.
        /// </summary>
        protected class Tracked {
            public TTrackable Trackable;
            public Dictionary<object, HashSet<TReference>> References = new Dictionary<object, HashSet<TReference>>();
        }

        private Dictionary<long, Tracked> _dictionary = new Dictionary<long, Tracked>();
        public event Action<Dictionary<object, HashSet<TReference>>> OnUpdate;

        /// For external Use.
        public void SetTrackable(TTrackable trackable) {
            // UpdateTrackable has already created the entry, so the indexer can't miss. The
            // entry's own References map is passed as it stands, and the event fires even when
            // that map is empty.
            if (UpdateTrackable(trackable)) {
                OnUpdated(new List<TTrackable> { trackable }, _dictionary[GetId(trackable)].References);
            }
        }

        /// For external Use.
        public void SetTrackables(List<TTrackable> trackables) {
            if (trackables == null) {
                return;
            }

            List<TTrackable> updatedTrackables = new List<TTrackable>();
            Dictionary<object, HashSet<TReference>> references = new Dictionary<object, HashSet<TReference>>();
            // Each changed item's references are merged into one map, so subscribers hear once per
            // batch. If item A has group g holding {1} and item B has g holding {2} and h holding
            // {3}, the event gets g {1,2} and h {3}. An item repeated in the list counts once,
            // since the repeat matches what was just stored.
            for (int i = 0; i < trackables.Count; i++) {
                if (UpdateTrackable(trackables[i])) {
                    updatedTrackables.Add(trackables[i]);
                    AddReferences(GetId(trackables[i]), ref references);
                }
            }

            if (updatedTrackables.Count > 0) {
                OnUpdated(updatedTrackables, references);
            }
        }

        /// For external Use.
        public TTrackable GetTrackable(long id) {
            Tracked tracked = null;
            _dictionary.TryGetValue(id, out tracked);
            return tracked != null ? tracked.Trackable : default(TTrackable);
        }

        /// For external Use.
        public void RemoveTrackable(long id) {
            _dictionary.Remove(id);
        }

        /// For external Use.
        public void AddReference(long id, object group, TReference reference) {
            // Creating the entry here lets a caller register interest before any data for the id
            // has arrived; the set ignores a reference added twice.
            Tracked tracked = GetTracked(id);
            if (!tracked.References.ContainsKey(group)) {
                tracked.References[group] = new HashSet<TReference>();
            }

            tracked.References[group].Add(reference);
        }

        /// For external Use.
        public void RemoveReference(long id, object group, TReference reference) {
            Tracked tracked = null;
            _dictionary.TryGetValue(id, out tracked);
            if (tracked != null) {
                HashSet<TReference> references = null;
                if (tracked.References.TryGetValue(group, out references)) {
                    references.Remove(reference);
                }

                // Groups left empty stay in the map, but HasReferences skips them. The entry,
                // cached object included, goes once no group holds anything.
                if (!HasReferences(tracked)) {
                    _dictionary.Remove(id);
                }
            }
        }

        public void Clear() {
            _dictionary.Clear();

            // Every subscriber is detached as well, so events reach no one until handlers are
            // added again.
            OnUpdate = null;
        }

        protected Tracked GetTracked(long id) {
            Tracked tracked = null;
            _dictionary.TryGetValue(id, out tracked);
            if (tracked == null) {
                tracked = new Tracked();
                _dictionary[id] = tracked;
            }

            return tracked;
        }

        protected bool UpdateTrackable(TTrackable trackable) {
            Tracked tracked = GetTracked(GetId(trackable));
            // A fresh entry holds default, which the shown Same implementations never match. The
            // first value for an id is therefore always stored and reported.
            if (!Same(tracked.Trackable, trackable)) {
                tracked.Trackable = trackable;

                return true;
            }

            return false;
        }

        public void CleanUp() {
            // Keys are gathered first because removing from a Dictionary while enumerating it
            // throws. This also sweeps entries created by incoming data that nobody references.
            List<long> discard = new List<long>();
            foreach (var keyValuePair in _dictionary) {
                if (!HasReferences(keyValuePair.Value)) {
                    discard.Add(keyValuePair.Key);
                }
            }

            for (int i = 0; i < discard.Count; i++) {
                _dictionary.Remove(discard[i]);
            }
        }

        protected void AddReferences(long id, ref Dictionary<object, HashSet<TReference>> references) {
            Tracked tracked = _dictionary[id];
            foreach (var keyValuePair in tracked.References) {
                if (!references.ContainsKey(keyValuePair.Key)) {
                    references[keyValuePair.Key] = new HashSet<TReference>();
                }

                foreach (TReference reference in keyValuePair.Value) {
                    references[keyValuePair.Key].Add(reference);
                }
            }
        }

        private bool HasReferences(Tracked tracked) {
            bool retVal = false;
            foreach (var keyValuePair in tracked.References) {
                if (keyValuePair.Value.Count > 0) {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        protected virtual void OnUpdated(List<TTrackable> updatedTrackables, Dictionary<object, HashSet<TReference>> references) {
            if (OnUpdate != null) {
                OnUpdate(references);
            }
        }
    }
}
