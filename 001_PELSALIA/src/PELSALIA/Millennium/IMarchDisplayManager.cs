/*
 * Exposes march display prefabs and a tracker, and tells whether a march id is visible.
 */
namespace PELSALIA.Millennium
{
    public interface IMarchDisplayManager
    {
        MarchDisplayPrefabs MarchDisplayPrefabs { get; }
        IMarchDisplayTracker MarchDisplayTracker { get; }

        bool IsVisible(long marchId);
    }
}
