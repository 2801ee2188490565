/*
 * Carries the name of an asset bundle that has loaded; Set returns the same instance for chaining.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class AssetBundleLoadedEvent : GameEvent
    {
        public string AssetBundleName { get; private set; }

        public AssetBundleLoadedEvent Set(string assetBundleName)
        {
            AssetBundleName = assetBundleName;

            return this;
        }
    }
}
