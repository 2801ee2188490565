using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// This is the settings file that we use to configure our asset bundle support.
    /// It allows you to build with a specific version of asset bundles, and also lets you
    /// control whether you use StreamingAssets or not.
    /// </summary>
    public class AssetBundlesConfig : ScriptableObject, IPrebuildCallbackReceiver
    {
        /// <summary>
        /// Set this to true so that we use only streaming assets.
        /// </summary>
        [Header("StreamingAssets")]
        [Tooltip("Whether to use Streaming Assets not.")]
        public bool UseStreamingAssetsOnly = false;

        /// <summary>
        /// if we have a local server that we use to run our asset bundles from, set this to true. it allows us to use
        /// a ".local" domain name, and it will grab your IP to override it, so that your device automatically uses it.
        /// </summary>
        [Header("Development")]
        [Tooltip("Whether to use your local ip address or not.")]
        public bool UsingLocalServer = true;

        /// <summary>
        /// Set this to your main asset bundle server URL. this can be overridden to the local server if you have one set up.
        /// </summary>
        [Header("Release")]
        [Tooltip("Used on release builds.")]
        public string AssetBundlesServerUrl = string.Empty;

        /// <summary>
        /// This always returns true without reading or changing any of the fields above, so the
        /// prebuild step leaves this asset's settings as serialized.
        /// </summary>
        public bool OnPrebuild()
        {
            return true;
        }
    }
}
