/*
 * Keeps one entry per Int64 id, holding the latest trackable and the set of references that want
 * it. Setting trackables stores each value that Same reports as different, and raises OnUpdate
 * with the changed values and their references. Entries appear through setting or AddReference.
 * They disappear through RemoveTrackable, on losing their last reference, or in CleanUp, which
 * drops unreferenced ones. Clear drops all entries and every OnUpdate subscriber.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public abstract class ReferenceCountedTracker<TReference, TTrackable>
    {
        public event Action<List<TTrackable>, HashSet<TReference>> OnUpdate;
        protected abstract Func<TTrackable, Int64> GetId { get; }
        protected abstract Func<TTrackable, TTrackable, bool> Same { get; }

        private Dictionary<Int64, Tracked> _dictionary = new Dictionary<Int64, Tracked>();

        public void SetTrackable(TTrackable trackable)
        {
            if (UpdateTrackable(trackable))
            {
                // The reference set passed is the entry's own live set, not a copy.
                OnUpdated(new List<TTrackable>() {trackable}, _dictionary[GetId(trackable)].References);
            }
        }

        /// <summary>
        /// Changed items are gathered into one notification with the union of their references. For
        /// example, ids 1 and 2 with references {A} and {A, B} give one OnUpdate with both items
        /// and {A, B}.
        /// </summary>
        public void SetTrackables(List<TTrackable> trackables)
        {
            var updated = new List<TTrackable>();
            var references = new HashSet<TReference>();
            
            for (int i = 0; i < trackables.Count; ++i)
            {
                if (UpdateTrackable(trackables[i]))
                {
                    updated.Add(trackables[i]);
                    foreach (var reference in _dictionary[GetId(trackables[i])].References)
                    {
                        references.Add(reference);
                    }
                }
            }

            if (updated.Count > 0)
            {
                OnUpdated(updated, references);
            }
        }

        public TTrackable GetTrackable(Int64 id)
        {
            Tracked tracked = null;
            _dictionary.TryGetValue(id, out tracked);
            return tracked != null ? tracked.Trackable : default(TTrackable);
        }

        public void RemoveTrackable(Int64 id)
        {
            _dictionary.Remove(id);
        }

        /// <summary>
        /// Referencing an unknown id creates an empty entry, so references can be registered before
        /// the trackable arrives.
        /// </summary>
        public void AddReference(Int64 id, TReference reference)
        {
            Tracked tracked = GetTracked(id);
            tracked.References.Add(reference);
        }

        /// <summary>
        /// An unknown id is ignored. Removing the last reference deletes the entry and its stored
        /// trackable, so GetTrackable then returns default.
        /// </summary>
        public void RemoveReference(Int64 id, TReference reference)
        {
            Tracked tracked = null;
            _dictionary.TryGetValue(id, out tracked);
            if (tracked != null)
            {
                tracked.References.Remove(reference);
                if (tracked.References.Count == 0)
                {
                    _dictionary.Remove(id);
                }
            }
        }

        public void Clear()
        {
            _dictionary.Clear();
            OnUpdate = null;
        }

        protected class Tracked
        {
            public TTrackable Trackable;
            public HashSet<TReference> References = new HashSet<TReference>();
        }

        protected Tracked GetTracked(Int64 id)
        {
            Tracked tracked = null;
            _dictionary.TryGetValue(id, out tracked);
            if (tracked == null)
            {
                tracked = new Tracked();
                _dictionary[id] = tracked;
            }
            return tracked;
        }

        /// <summary>
        /// The entry is created if needed. For a new id the stored value is default, so whether a
        /// first value counts as a change depends on Same.
        /// </summary>
        private bool UpdateTrackable(TTrackable trackable)
        {
            var tracked = GetTracked(GetId(trackable));
            if (!Same(tracked.Trackable, trackable))
            {
                tracked.Trackable = trackable;
                return true;
            }
            return false;
        }

        // get rid of all derelict trackables, that is those without references
        public void CleanUp()
        {
            // Keys are gathered first and removed in a second loop, so the dictionary is not
            // changed while it is enumerated.
            var dereliction = new List<Int64>();
            
            foreach (var pair in _dictionary)
            {
                if (pair.Value.References.Count == 0)
                {
                    dereliction.Add(pair.Key);
                }
            }

            for (int i = 0; i < dereliction.Count; ++i)
            {
                _dictionary.Remove(dereliction[i]);
            }
        }

        protected virtual void OnUpdated(List<TTrackable> updatedTrackables, HashSet<TReference> references)
        {
            if (OnUpdate != null)
            {
                OnUpdate(updatedTrackables, references);
            }
        }
    }
}
