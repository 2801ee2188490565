/*
 * Registry of IMarchDisplayTrackable items; GetTrackables returns a list for one id, so several
 * items may share an id, while GetTrackable returns one typed as T.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public interface IMarchDisplayTracker
    {
        void Track(IMarchDisplayTrackable trackable);
        void Dispose(IMarchDisplayTrackable trackable);
        void Remove(IMarchDisplayTrackable trackable);
        List<IMarchDisplayTrackable> GetTrackables(long trackableId);
        T GetTrackable<T>(long trackableId) where T : IMarchDisplayTrackable;
    }
}
