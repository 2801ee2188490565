/*
 * Supplies separate asset preview IDs for loading and for saving.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IAssetPreviewable
    {
        string GetLoadAssetPreviewId();

        string GetSaveAssetPreviewId();
    }
}
