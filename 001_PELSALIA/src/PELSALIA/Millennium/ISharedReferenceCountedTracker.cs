/*
 * Tracks references per group object under long ids; OnUpdate delivers a map from each group to
 * its set of references, and whole ids can be removed or everything cleared.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public interface ISharedReferenceCountedTracker<TReference>
    {
        event Action<Dictionary<object, HashSet<TReference>>> OnUpdate;
        void RemoveTrackable(long id);
        void AddReference(long id, object group, TReference reference);
        void RemoveReference(long id, object group, TReference reference);
        void Clear();
        void CleanUp();
    }
}
