/*
 * Maps an asset name to the asset bundle name for it.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IProvideBundleName
    {
        string GetAssetBundleName(string assetName);
    }
}
