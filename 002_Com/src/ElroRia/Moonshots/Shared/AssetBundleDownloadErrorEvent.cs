/*
 * Carries the text of a failed asset bundle download and the bundle's name; Set fills both and
 * returns the same instance so it can be chained.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class AssetBundleDownloadErrorEvent : GameEvent
    {
        public string Error { get; private set; }
        public string AssetBundleName { get; private set; }

        public AssetBundleDownloadErrorEvent Set(string error, string assetBundleName)
        {
            Error = error;
            AssetBundleName = assetBundleName;

            return this;
        }
    }
}
