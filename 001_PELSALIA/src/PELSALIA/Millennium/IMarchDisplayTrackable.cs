/*
 * An item keyed by TrackableId for an IMarchDisplayTracker, with a dispose flag, dispose time and
 * recycling.
 */
namespace PELSALIA.Millennium
{
    public interface IMarchDisplayTrackable
    {
        long TrackableId { get; }

        bool TrackableShouldDispose { get; set; }

        double TrackableDisposeTime { get; set; }

        void TrackableDispose();

        void Recycle();
    }
}
