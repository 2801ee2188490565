/*
 * Asset validation hook; IsAssetValid returns a bool verdict.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IValidateAssetCallbackReceiver
    {
        bool IsAssetValid();
    }
}
