/*
 * Declares lookups that map a guid string to an asset name and to an asset bundle name.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IAssetReferenceResolver
    {
        string GetAssetName(string guid);
        string GetAssetBundleName(string guid);
    }
}
