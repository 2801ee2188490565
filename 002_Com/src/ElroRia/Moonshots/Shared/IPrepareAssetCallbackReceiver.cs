/*
 * Asset preparation hook whose OnPrepareAsset returns a bool result.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IPrepareAssetCallbackReceiver
    {
        bool OnPrepareAsset();
    }
}
