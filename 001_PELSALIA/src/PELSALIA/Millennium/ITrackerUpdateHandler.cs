/*
 * Receives a sequence of long references on a tracked update.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public interface ITrackerUpdateHandler
    {
        void OnTrackedUpdate(IEnumerable<long> references);
    }
}
