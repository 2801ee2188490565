/*
 * Downloads Unity asset bundles on demand, tracks each one by name as a shared promise, and hands
 * out single assets, whole-bundle asset arrays and scenes once a bundle and everything it depends
 * on are ready. Initialize must finish first: it reads an optional JSON list of bundles shipped in
 * streaming assets, then downloads the main AssetBundleManifest, which supplies hashes, dependency
 * lists and variant names for later loads. LoadAssetBundle registers a pending promise, requests
 * the bundle's dependencies and starts a coroutine download. Each finished download is parked in a
 * waiting table, and CheckPendingAssetBundles resolves or rejects the parked bundles as their
 * dependencies settle. All state lives in static dictionaries shared by every caller, and
 * reference counts on loaded bundles decide when UnloadAssetBundle really unloads one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Has only static members, so every caller shares one set of bundle promises, dependency
    /// records and caches. Promise keys are full bundle names from the manifest cache, except the
    /// manifest bundle itself, which is keyed by the name given to Initialize.
    /// </summary>
    public class AssetBundleManager
    {
        #region Public Properties

        /// <summary>
        /// Current delay counter, if is pending still
        /// </summary>
        public static float  Delay { get; set; }

        /// <summary>
        /// Whether our AssetBundleManager is using WWW or UnityWebRequest backend.
        /// </summary>
        public static bool IsUsingWWW { get; set; }

        /// <summary>
        /// Returns the AssetBundleManifest cache (null if AssetBundleManager.Initialize was not called)
        /// </summary>
        public static AssetBundleManifestCache AssetBundleManifest { get; private set; }

        /// <summary>
        /// Returns the streaming assets manifest cache (null if it could not be loaded)
        /// </summary>
        private static StreamingAssetsManifestCache StreamingAssetsManifest { get; set; }

        /// <summary>
        /// Path to the base downloading URL
        /// </summary>
        public static string BaseDownloadingURL { get; set; }

        /// <summary>
        /// The list of active variants
        /// </summary>
        public static string[] ActiveVariants { get; set; }

        /// <summary>
        /// Set by GetStreamingAssetsUrl on its first call, from the streaming assets path plus the
        /// platform folder. Once it holds a non-empty value it is reused as is.
        /// </summary>
        private static string StreamingAssetsUrl { get; set; }

        #endregion

        #region Pending Bundles

        /// <summary>
        /// List of pending downloading AssetBundles
        /// </summary>
        /// <returns>Pending downloading AssetBundles</returns>
        public static List<string> PendingDownloadAssetBundles()
        {
            // Collects bundles that are still downloading: a promise exists and is not resolved,
            // and the downloaded bundle is not yet parked waiting for dependencies. The failure
            // paths in this class remove a promise before rejecting it, so the entries found here
            // are normally pending.
            var pendingDownload = new List<string>();
            foreach (var pending in AssetBundlesPromises)
            {
                if (AssetBundlesPromises[pending.Key].State != Statuses.Resolved &&
                    !WaitingForDependencies.ContainsKey(pending.Key))
                {
                    pendingDownload.Add(pending.Key);
                }
            }
            return pendingDownload;
        }

        /// <summary>
        /// List of pending-to-resolve AssetBundles
        /// Downloaded AssetBundles that are waiting for their dependencies to be resolved to be resolved.
        /// </summary>
        /// <returns>Pending-to-resolve AssetBundles</returns>
        public static List<string> PendingResolveAssetBundles()
        {
            // Each key here is a bundle whose download finished but whose promise is not resolved
            // yet. CheckPendingAssetBundles removes the entry when it resolves or rejects that
            // bundle.
            var pendingResolve = new List<string>();
            foreach (var pending in WaitingForDependencies)
            {
                pendingResolve.Add(pending.Key);
            }
            return pendingResolve;
        }

        /// <summary>
        /// Count of Downloaded and Resolved AssetBundles
        /// </summary>
        /// <returns>Count of Downloaded and Resolved AssetBundles</returns>
        public static int GetDownloadedBundlesCount()
        {
            // Counts finished downloads as resolved promises plus bundles parked in
            // WaitingForDependencies. The two sets do not overlap, because a parked bundle's
            // promise is resolved only after its entry is removed. Example: 3 resolved and 2
            // waiting gives 5.
            var downloaded = 0;
            foreach (var assetBundle in AssetBundlesPromises)
            {
                var surrogate = assetBundle.Value;

                if (surrogate.State == Statuses.Resolved)
                {
                    downloaded++;
                }
            }
            return WaitingForDependencies.Count + downloaded;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// A dictionary to hold the AssetBundle dependencies
        /// </summary>
        private static readonly Dictionary<string, string[]> AssetBundlesDependencies = new Dictionary<string, string[]>();

        /// <summary>
        /// A dictionary to hold the AssetBundles waiting for their dependencies
        /// </summary>
        private static readonly Dictionary<string, LoadedAssetBundle> WaitingForDependencies = new Dictionary<string, LoadedAssetBundle>();

        /// <summary>
        /// A dictionary to hold the AssetBundle downloads promises
        /// </summary>
        private static readonly Dictionary<string, Promise<LoadedAssetBundle>> AssetBundlesPromises = new Dictionary<string, Promise<LoadedAssetBundle>>();

        /// <summary>
        /// A dictionary to hold the downloaded AssetBundle assets 
        /// </summary>
        private static readonly Dictionary<string, IPromise> AssetsDownloadCache = new Dictionary<string, IPromise>();

        /// <summary>
        /// A cache of all the LoadAllAssetsFromAssetBundle calls (to fix an issue where we need 2 calls for UTY2DAnimations)
        /// </summary>
        private static Dictionary<AssetBundle, Object[]> _allAssetsCacheFromBundle = new Dictionary<AssetBundle, Object[]>();

        #endregion

        #region Public Constants

        /// <summary>
        /// The name under which LoadManifest looks up the manifest object inside the manifest
        /// bundle.
        /// </summary>
        public const string AssetBundleManifestName = "AssetBundleManifest";

        /// <summary>
        /// File name of the JSON list of bundles shipped in streaming assets.
        /// LoadStreamingAssetManifestCoroutine fetches it from the platform folder.
        /// </summary>
        public const string StreamingAssetsManifestName = "StreamingBundlesManifest.json";

        #endregion

        #region Public Static Functions

        /// <summary>
        /// This function returns the platform dependent path
        /// to the streaming assets folder
        /// </summary>
        /// <returns></returns>
        public static string GetStreamingAssetsPath()
        {
            // In the editor a file URL is built from the project's working directory, with
            // backslashes turned into forward slashes so the URL also works on Windows.
            if (Application.isEditor)
                return "file://" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/Assets/StreamingAssets/"; // Use the build output folder directly.
            
            // The web player resolves streaming assets relative to the page URL it was loaded
            // from.
            if (Application.isWebPlayer)
                return Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";

            if (Application.isMobilePlatform || Application.isConsolePlatform)
            {

                return Application.streamingAssetsPath;
            }
            // Standalone players need the file scheme so that WWW and UnityWebRequest can read
            // local files.
            return "file://" + Application.streamingAssetsPath;
        }

        /// <summary>
        /// Builds the base URL lazily. It ends in the platform folder and a slash, so a bundle name
        /// can be appended directly, as DownloadAssetBundle does.
        /// </summary>
        private static string GetStreamingAssetsUrl()
        {
            if (string.IsNullOrEmpty(StreamingAssetsUrl))
            {
                StreamingAssetsUrl = GetStreamingAssetsPath() +  "/" + Utility.GetPlatformName() + "/";    
            }
            return StreamingAssetsUrl;
        }

        /// <summary>
        /// Sets the base downloading URL for remote asset bundles.
        /// </summary>
        public static void SetSourceAssetBundleURL(string absolutePath)
        {
            // The trailing slash matters because DownloadAssetBundle appends the bundle name with
            // no separator. Example: absolutePath "root" and platform name "iOS" give "root/iOS/".
            BaseDownloadingURL = absolutePath + "/" + Utility.GetPlatformName() + "/";
        }

        /// <summary>
        /// Sets the remote asset bundle URL using the remote URL configuration which can vary between development and production environments.
        /// </summary>
        public static void SetDevelopmentAssetBundleServer()
        {
            // Reads a text asset named AssetBundleServerURL from a Resources folder. Surrounding
            // whitespace, such as a trailing newline, is trimmed before the text is used.
            TextAsset urlFile = Resources.Load<TextAsset>("AssetBundleServerURL");
            string url = (urlFile != null) ? urlFile.text.Trim() : null;

            // A missing asset or a blank file only logs an error and leaves BaseDownloadingURL
            // unchanged.
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("Development Server URL could not be found.");
            }
            else
            {
                AssetBundleManager.SetSourceAssetBundleURL(url);
            }
        }

        #endregion

        #region Public Static Utilities

        /// <summary>
        /// Remaps the asset bundle name to the best matching asset bundle variant.
        /// </summary>
        protected static string RemapVariantName(string assetBundleName)
        {
            // Before Initialize has loaded the manifest there is no variant data, so the name
            // passes through unchanged.
            if (AssetBundleManifest == null)
            {
                return assetBundleName;
            }

            string[] bundlesWithVariant = AssetBundleManifest.AllBundlesWithVariant;

            // If the asset bundle doesn't have variant, simply return.
            if (bundlesWithVariant.Length == 0)
            {
                return assetBundleName;
            }
            
            // Variant bundle names have the form "base.variant". The hash suffix is stripped
            // first, then everything from the first dot is dropped, giving the base name that is
            // compared ignoring case.
            string assetBundleNameNoHash = AssetBundleManifest.GetAssetBundleNameNoHash(assetBundleName);
            string bundleBaseName = GetBundleNameWithoutVariant(assetBundleNameNoHash);

            // bestFit holds the lowest position found in ActiveVariants so far, so variants listed
            // earlier win. Example: ActiveVariants = {"hd","sd"}, request "ui", candidates "ui.sd"
            // then "ui.hd". "ui.sd" ranks 1, "ui.hd" ranks 0, so "ui.hd" is returned.
            int bestFit = int.MaxValue;
            int bestFitIndex = -1;
            // Loop all the assetBundles with variant to find the best fit variant asset bundle.
            for (int i = 0; i < bundlesWithVariant.Length; i++)
            {
                string currentBundleNameNoHash = AssetBundleManifest.GetAssetBundleNameNoHash(bundlesWithVariant[i]);
                string[] curentBundleNameSplit = currentBundleNameNoHash.Split('.');

                if (string.Compare(curentBundleNameSplit[0], bundleBaseName, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    continue;
                }

                // The part after the first dot is the variant. Its index in ActiveVariants is its
                // priority, and lower is preferred.
                int found = Array.IndexOf(ActiveVariants, curentBundleNameSplit[1]);

                // If there is no active variant found. We still want to use the first
                if (found == -1)
                {
                    // A variant that is not active gets a rank just below int.MaxValue. That still
                    // beats the starting bestFit, and since later equal ranks are not smaller, the
                    // first matching bundle in manifest order is kept.
                    found = int.MaxValue - 1;
                }

                if (found < bestFit)
                {
                    bestFit = found;
                    bestFitIndex = i;
                }
            }

            // If there is no active variant found. We still want to use the first
            if (bestFit == int.MaxValue - 1)
            {
                // This rank is reached only when no matching bundle had an active variant, so the
                // first match in manifest order was picked.
                Debug.LogWarning("Ambigious asset bundle variant chosen because there was no matching active variant: " + bundlesWithVariant[bestFitIndex]);
            }

            // bestFitIndex stays -1 when no bundle with a variant shares the base name; the
            // original name is then returned.
            if (bestFitIndex != -1)
            {
                return bundlesWithVariant[bestFitIndex];
            }
            return assetBundleName;
        }

        /// <summary>
        /// Returns the text before the first dot. A name without a dot is returned whole.
        /// </summary>
        private static string GetBundleNameWithoutVariant(string assetBundleName)
        {
            string[] curentBundleNameSplit = assetBundleName.Split('.');
            return curentBundleNameSplit[0];
        }
        #endregion

        #region public static functions
        /// <summary>
        /// Bundles listed in the streaming assets manifest load from the local streaming assets
        /// folder, and all others come from BaseDownloadingURL. The result is a folder URL; the
        /// caller appends the bundle name.
        /// </summary>
        private static string GetDownloadUrl(string bundleName)
        {
            if (StreamingAssetsManifest != null && StreamingAssetsManifest.Contains(bundleName))
            {
                return GetStreamingAssetsUrl();
            }
            return BaseDownloadingURL;
        }

        /// <summary>
        /// Unloads assetbundle and its dependencies.
        /// </summary>
        /// <param name="assetBundleName"></param>
        public static void UnloadAssetBundle(string assetBundleName)
        {
            // Callers may pass a short or unmapped name. When it is not already a promise key, it
            // is remapped to the active variant and expanded to the full manifest name, so the
            // lookup matches the key LoadAssetBundle stored.
            if (!AssetBundlesPromises.ContainsKey(assetBundleName) && AssetBundleManifest != null)
            {
                assetBundleName = AssetBundleManifest.GetFullAssetBundleName(RemapVariantName(assetBundleName));
            }
            Promise<LoadedAssetBundle> bundlePromise;
            // With no promise for the bundle there is nothing to decrement, but any dependency
            // record left under this name is still released.
            if (!AssetBundlesPromises.TryGetValue(assetBundleName, out bundlePromise))
            {
                UnloadDependencies(assetBundleName);
                return;
            }
            // Schedules one reference decrement. The check below then decides whether the bundle's
            // dependencies are released too.
            UnloadAssetBundleInternal(assetBundleName);
            // Dependencies are released only once the bundle itself has no references left.
            bundlePromise.Then(bundle =>
            {
                if (bundle.m_ReferencedCount == 0)
                {
                    UnloadDependencies(assetBundleName);
                }
            });
        }

        /// <summary>
        /// Drops one reference from each recorded dependency of the bundle, then forgets the
        /// record. A second call for the same name therefore finds nothing and releases nothing.
        /// </summary>
        protected static void UnloadDependencies(string assetBundleName)
        {
            string[] dependencies;
            if (!AssetBundlesDependencies.TryGetValue(assetBundleName, out dependencies))
            {
                return;
            }
            
            // Loop dependencies.
            for (int i = 0; i < dependencies.Length; i++)
            {
                string dependency = dependencies[i];
                UnloadAssetBundleInternal(dependency);
            }
            AssetBundlesDependencies.Remove(assetBundleName);
        }

        /// <summary>
        /// The reference count is decremented only once the bundle's promise resolves, so an unload
        /// requested during a download is applied after the bundle arrives. At zero, the bundle is
        /// unloaded with false, which keeps objects already loaded from it alive. Its LoadAllAssets
        /// cache entry is dropped and its promise removed, so a later LoadAssetBundle downloads it
        /// again.
        /// </summary>
        protected static void UnloadAssetBundleInternal(string assetBundleName)
        {
            if (AssetBundlesPromises.ContainsKey(assetBundleName))
            {
                AssetBundlesPromises[assetBundleName].Then(bundle =>
                {
                    bundle.m_ReferencedCount--;
                    if (bundle.m_ReferencedCount == 0)
                    {
                        bundle.m_AssetBundle.Unload(false);
                        _allAssetsCacheFromBundle.Remove(bundle.m_AssetBundle);
                        AssetBundlesPromises.Remove(assetBundleName);
                    }
                });
            }
        }

        #endregion

        #region Loading 
        /// <summary>
        /// Initializes asset bundle manager and loads AssetBundleManifest object.
        /// </summary>
        public static IPromise Initialize()
        {
            // Uses the platform name as the manifest bundle name. The same name is the platform
            // folder appended to the download URLs.
            return Initialize(Utility.GetPlatformName());
        }

        
        /// <summary>
        /// Loads Streaming asset bundle manifest and main manifest name
        /// </summary>
        /// <param name="manifestAssetBundleName"></param>
        /// <returns></returns>
        public static IPromise Initialize(string manifestAssetBundleName)
        {
            // The streaming assets manifest is optional. On success it is stored so GetDownloadUrl
            // can route bundles locally; on failure the previous value stays. Both paths go on to
            // load the main manifest, and onInitialized settles only when that load does.
            Promise onInitialized = new Promise();
            LoadStreamingAssetManifest().Then(streamingAssetsManifest =>
            {
                StreamingAssetsManifest = streamingAssetsManifest;
                // Releases any manifest bundle from an earlier Initialize call before a new one is
                // fetched.
                UnloadAssetBundle(manifestAssetBundleName);
                LoadManifestAndResolve(manifestAssetBundleName, onInitialized);
            }, (ex) =>
            {
                //streaming asset manifest not exist yet.
                UnloadAssetBundle(manifestAssetBundleName);
                LoadManifestAndResolve(manifestAssetBundleName, onInitialized);
            });
            return onInitialized;
        }

        private static void LoadManifestAndResolve(string manifestAssetBundleName, Promise onInitialized)
        {
            // The manifest is always fetched from BaseDownloadingURL, so SetSourceAssetBundleURL
            // or SetDevelopmentAssetBundleServer has to run before Initialize.
            LoadManifest(manifestAssetBundleName, BaseDownloadingURL).Then(manifest =>
            {
                // LoadAssetBundle and LoadDependencies check this property. Until it is set,
                // LoadAssetBundle rejects and LoadDependencies only logs an error.
                AssetBundleManifest = new AssetBundleManifestCache(manifest);
                onInitialized.Resolve();
            }, onInitialized.Reject);
        }

        /// <summary>
        /// Initializes from streaming assets temporary file.
        /// we can use it to initialize, then unload it and redownload from web
        /// </summary>
        /// <returns>The streaming asset manifest.</returns>
        private static IPromise<StreamingAssetsManifestCache> LoadStreamingAssetManifest()
        {
            // Wraps the coroutine in a promise that resolves with the parsed manifest cache, or
            // rejects on a download or parse failure.
            Promise<StreamingAssetsManifestCache> result = new Promise<StreamingAssetsManifestCache>();
            StartCoroutineStatic(LoadStreamingAssetManifestCoroutine(result));
            return result;
        }

        private static IEnumerator LoadStreamingAssetManifestCoroutine(Promise<StreamingAssetsManifestCache> toResolve)
        {
            string path = $"{GetStreamingAssetsUrl()}{StreamingAssetsManifestName}";
            // Uses the WWW backend whatever IsUsingWWW is set to.
            WWW download = new WWW(path);
            yield return download;

            if (download.error == null)
            {
                // Deserializing can yield null, which is turned into a rejection below.
                var streamingAssetsManifest = JsonConvert.DeserializeObject<StreamingAssetsManifestCache>(download.text);

                if (streamingAssetsManifest != null)
                {
                    toResolve.Resolve(streamingAssetsManifest);
                }
                else
                {
                    toResolve.Reject(new AssetBundleException("AssetBundleManifestCache fail to DeserializeObject"));
                }

            }
            else
            {
                toResolve.Reject(new AssetBundleException(download.error));
            }

            // Disposed after the result has been handed on; the text was already parsed.
            download.Dispose();
        }
        

        /// <summary>
        /// Download main Manifest 
        /// </summary>
        /// <param name="manifestAssetBundleName"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        private static IPromise<AssetBundleManifest> LoadManifest(string manifestAssetBundleName, string url)
        {
            // The manifest bundle bypasses LoadAssetBundle: no full-name lookup and no dependency
            // loading, because the manifest those steps need is not loaded yet.
            Promise<AssetBundleManifest> result = new Promise<AssetBundleManifest>();
            // The indexer replaces any earlier promise under this name, where Dictionary.Add would
            // throw.
            AssetBundlesPromises[manifestAssetBundleName] = new Promise<LoadedAssetBundle>();
            AssetBundlesPromises[manifestAssetBundleName].Then(loadedAssetBundle =>
            {
                LoadAssetFromAssetBundle<AssetBundleManifest>(loadedAssetBundle.m_AssetBundle, AssetBundleManifestName).Then((manifest) =>
                {
                    result.Resolve(manifest);
                }, result.Reject);
            }, result.Reject);
            // On the first Initialize, AssetBundleManifest is still null. DownloadAssetBundle then
            // fetches without a hash, and CheckPendingAssetBundles treats the bundle as having no
            // dependencies, so this promise resolves right after the download.
            StartCoroutineStatic(DownloadAssetBundle(manifestAssetBundleName, url));
            return result;
        }

        /// <summary>
        /// Loads all assets from specific assetBundle
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="assetBundleName"></param>
        /// <returns></returns>
        public static IPromise<T[]> LoadAllAssetsAsync<T>(string assetBundleName) where T : UnityEngine.Object
        {
            Promise<T[]> resultPromise = null;
            // Only null is rejected here; an empty name goes on to RemapVariantName and
            // LoadAssetBundle.
            if (assetBundleName == null)
            {
                resultPromise = new Promise<T[]>();
                resultPromise.Reject(new AssetBundleException("Invalid empty AssetBundleName"));
                return resultPromise;
            }
            resultPromise = new Promise<T[]>();
            // Remapped before loading so the bundle matching ActiveVariants is requested.
            assetBundleName = RemapVariantName(assetBundleName);
            LoadAssetBundle(assetBundleName).Then(loadedAssetBundle =>
            {
                LoadAllAssetsFromAssetBundle<T>(loadedAssetBundle.m_AssetBundle).Then(
                    resultPromise.Resolve, resultPromise.Reject);
            }, resultPromise.Reject);
            return resultPromise;
        }

        /// <summary>
        /// Loads a specific asset from AssetBundle 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="assetBundleName">AssetBundleName</param>
        /// <param name="assetName">AssetName</param>
        /// <returns></returns>
        public static IPromise<T> LoadAssetAsync<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
        {

            Promise<T> resultPromise = null;
            if (string.IsNullOrEmpty(assetBundleName))
            {
                string error = string.Format ("Invalid empty AssetBundleName for {0}",assetName);
                resultPromise = new Promise<T>();
                resultPromise.Reject(new AssetBundleException(error));
                return resultPromise;
            }
            if (string.IsNullOrEmpty(assetName))
            {
                string error = "Invalid empty AssetName";
                resultPromise = new Promise<T>();
                resultPromise.Reject(new AssetBundleException(error));
                return resultPromise;
            }
            assetBundleName = RemapVariantName(assetBundleName);
            // The cache key is the remapped bundle name directly followed by the asset name. Later
            // requests for the same pair get the same promise, so each asset is loaded once.
            string assetKey = assetBundleName + assetName;
            IPromise prom;
            // A cache hit skips LoadAssetBundle, so it adds no reference to the bundle.
            if (AssetsDownloadCache.TryGetValue(assetKey, out prom))
            {
                var castedPromise = prom as IPromise<T>;
                
                // The stored promise is checked against the requested type. Asking for the same
                // asset with a different T gets a rejection instead of the earlier promise.
                if (castedPromise == null) //type did not match promise
                {
                    var rejectedPromise = new Promise<T>();
                    rejectedPromise.Reject(new AssetBundleException("Wrong asset type"));
                    return rejectedPromise;
                }
                return castedPromise;
            }
            resultPromise = new Promise<T>();
            // Stored before loading starts, so requests made while it is pending share this
            // promise.
            AssetsDownloadCache.Add(assetKey, resultPromise);
            LoadAssetBundle(assetBundleName).Then(loadedAssetBundle =>
            {
                LoadAssetFromAssetBundle<T>(loadedAssetBundle.m_AssetBundle, assetName).Then(
                    resultPromise.Resolve, FailCallback<T>(assetKey, resultPromise));
            }, FailCallback<T>(assetKey, resultPromise));
            return resultPromise;
        }

        /// <summary>
        /// Builds the rejection handler for both the bundle stage and the asset stage. It removes
        /// the cache entry first, so a later call retries instead of receiving the failed promise,
        /// and then rejects.
        /// </summary>
        private static System.Action<Exception> FailCallback<T>(string assetKey, Promise<T> resultPromise)
            where T : UnityEngine.Object
        {
            return exception =>
            {
                AssetsDownloadCache.Remove(assetKey);
                resultPromise.Reject(exception);
            };
        }

        
        /// <summary>
        /// Loads Scene async
        /// </summary>
        /// <param name="levelName">LevelName</param>
        /// <param name="isAdditive">using additive mode</param>
        public static IPromise LoadSceneAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            Promise resultPromise = null;
            if (assetBundleName == null)
            {
                resultPromise = new Promise();
                resultPromise.Reject(new AssetBundleException("Invalid empty AssetBundleName"));
                return resultPromise;
            }
            if (levelName == null)
            {
                resultPromise = new Promise();
                resultPromise.Reject(new AssetBundleException("Invalid empty levelName"));
                return resultPromise;
            }
            resultPromise = new Promise();
            // Remapped so the variant matching ActiveVariants is loaded.
            assetBundleName = RemapVariantName(assetBundleName);
            LoadAssetBundle(assetBundleName).Then(loadedAssetBundle =>
            {
                // The bundle must be loaded before SceneManager can find a scene stored in it. The
                // scene load runs in a separate coroutine that settles resultPromise.
                StartCoroutineStatic(LoadSceneAsync(levelName, isAdditive, resultPromise));
            }, resultPromise.Reject);
            
            return resultPromise;
        }
        #endregion

        /// <summary>
        /// Loads asset bundle and its dependencies.
        /// </summary>
        /// <param name="assetBundleName">The name of the assetbundle name that we want to load</param>
        /// <returns>Promise to the loaded assetbundle.</returns>
        protected static IPromise<LoadedAssetBundle> LoadAssetBundle(string assetBundleName)
        {
            Promise<LoadedAssetBundle> bundle;

            // Check if AssetBundleManifest is not initialized.
            if (AssetBundleManifest == null)
            {
                string error = "Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()";
                Debug.LogError(error);
                bundle = new Promise<LoadedAssetBundle>();
                bundle.Reject(new AssetBundleException(error));
                return bundle;
            }

            // Expanded to the full manifest name so all callers share one key per bundle.
            assetBundleName = AssetBundleManifest.GetFullAssetBundleName(assetBundleName);
            if (AssetBundlesPromises.TryGetValue(assetBundleName, out bundle))
            {
                // An existing promise is reused whether pending or resolved. The chained callback
                // adds one reference when it resolves, so each extra caller needs a matching
                // UnloadAssetBundle call.
                return bundle.Then(loadedBundle =>
                {
                    loadedBundle.m_ReferencedCount += 1;
                });
            }

            bundle = new Promise<LoadedAssetBundle>();
            // Registered before dependencies are requested and the download starts, so a repeated
            // request for the same name finds this promise instead of starting a second download.
            AssetBundlesPromises.Add(assetBundleName, bundle);

            // Dependencies are requested first. This bundle is resolved only by
            // CheckPendingAssetBundles, once each of its dependencies is resolved or parked.
            LoadDependencies(assetBundleName);
            StartCoroutineStatic(DownloadAssetBundle(assetBundleName, GetDownloadUrl(assetBundleName)));
            return bundle;
        }

        /// <summary>
        /// Sets asset bundle containing asset and asset name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="assetBundleName"></param>
        /// <param name="assetName"></param>
        /// <returns></returns>
        protected static IPromise<T> LoadAssetFromAssetBundle<T>(UnityEngine.AssetBundle loadedAssetBundle, string assetName) where T : UnityEngine.Object
        {
            // Runs the load in a coroutine and returns a promise that the coroutine settles.
            var resultPromise = new Promise<T>();
            StartCoroutineStatic(LoadAssetFromAssetBundle(loadedAssetBundle, assetName, resultPromise));
            return resultPromise;
        }

        /// <summary>
        /// Sets all assets from asset bundle
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="loadedAssetBundle"></param>
        /// <returns></returns>
        protected static IPromise<T[]> LoadAllAssetsFromAssetBundle<T>(UnityEngine.AssetBundle loadedAssetBundle) where T : UnityEngine.Object
        {
            var resultPromise = new Promise<T[]>();
            StartCoroutineStatic(LoadAllAssetsFromAssetBundle(loadedAssetBundle, resultPromise));
            return resultPromise;
        }

        /// <summary>
        /// Checks if bundle has dependencies, and assign each one to an array keyed with assetBundleName
        /// </summary>
        /// <param name="assetBundleName"></param>
        protected static void LoadDependencies(string assetBundleName)
        {
            // Without the manifest the dependency list is unknown, so an error is logged and
            // nothing is recorded.
            if (AssetBundleManifest == null)
            {
                string error = "Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()";
                Debug.LogError(error);
                return;
            }
            // Get dependecies from the AssetBundleManifest object.
            string[] dependencies = AssetBundleManifest.GetAllDependencies(assetBundleName);

            // Loop all the dependencies.
            for (int i = 0; i < dependencies.Length; i++)
            {
                // Each dependency is replaced in place by its active-variant name before it is
                // recorded and loaded.
                dependencies[i] = RemapVariantName(dependencies[i]);
            }

            // Record and load all dependencies.
            AssetBundlesDependencies[assetBundleName] = dependencies;
            for (int i = 0; i < dependencies.Length; i++)
            {
                // Each call either adds a reference to an already known dependency or starts its
                // download. UnloadDependencies later removes one reference per recorded name.
                LoadAssetBundle(dependencies[i]);
            }
        }

        #region Coroutines

        /// <summary>
        /// Coroutines run on the UpdatesSystem obtained from Systems, since this static class has
        /// no component of its own to host them.
        /// </summary>
        protected static UnityEngine.Coroutine StartCoroutineStatic(IEnumerator routine)
        {
            return Systems.Get<UpdatesSystem>().StartCoroutine(routine);
        }

        /// <summary>
        /// Asset Bundle downloader
        /// </summary>
        protected static IEnumerator DownloadAssetBundle(string assetBundleName, string url)
        {
            var startTime = Time.realtimeSinceStartup;
            // url is a folder URL ending in a slash, so the bundle name is appended directly.
            url = $"{url}{assetBundleName}";
            AssetBundle bundle = null;
           
            string error = null;
            if (IsUsingWWW)
            {
                // With a manifest loaded, LoadFromCacheOrDownload is given the bundle hash, so an
                // unchanged bundle can come from Unity's cache. Without a manifest, as for the
                // manifest bundle on the first Initialize, a plain download is made.
                var download = AssetBundleManifest == null ? new WWW(url) : WWW.LoadFromCacheOrDownload(url, AssetBundleManifest.GetAssetBundleHash(assetBundleName), 0);
                yield return download;

                // A download error takes precedence. A completed download that yields no
                // AssetBundle is reported as an invalid bundle.
                if (download.error != null)
                {
                    error = $"Failed downloading bundle {assetBundleName} from {url}: {download.error}";
                }
                else if (download.isDone)
                {
                    bundle = download.assetBundle;
                    if (bundle == null)
                    {
                        error = $"{assetBundleName} is not a valid asset bundle. from {url}";
                    }
                }

                download.Dispose();
            }
            else if (url.StartsWith("jar:", StringComparison.InvariantCultureIgnoreCase))
            {
                AssetBundleCreateRequest asyncReq = AssetBundle.LoadFromFileAsync(url);
                yield return asyncReq;
                if (asyncReq.isDone)
                {
                    bundle = asyncReq.assetBundle;
                    if (bundle == null)
                    {
                        error = $"{assetBundleName} is not a valid asset bundle. from {url}";
                    }
                }
                else
                {
                    error = $"Failed downloading bundle {assetBundleName} from {url}";
                }
            }
            else
            {
                // Makes the same cache-by-hash choice as the WWW branch, using UnityWebRequest.
                // The Send operation is yielded to wait for completion.
                var download = AssetBundleManifest == null ? UnityWebRequest.GetAssetBundle(url) : UnityWebRequest.GetAssetBundle(url, AssetBundleManifest.GetAssetBundleHash(assetBundleName), 0);
                yield return download.Send();

                if (download.error != null)
                {
                    error = $"Failed downloading bundle {assetBundleName} from {url}: {download.error}";
                }
                else if (download.isDone)
                {
                    bundle = DownloadHandlerAssetBundle.GetContent(download);
                    if (bundle == null)
                    {
                        error = $"{assetBundleName} is not a valid asset bundle. from {url}";
                    }
                }

                download.Dispose();
            }

            // A failed download broadcasts an error event and removes the promise so a later
            // request can retry. It then rejects the promise for every caller waiting on it.
            if (error != null)
            {
                EventsManager.SendEvent(new AssetBundleDownloadErrorEvent().Set(error, assetBundleName));

                var surrogate = AssetBundlesPromises[assetBundleName];
                AssetBundlesPromises.Remove(assetBundleName);
                surrogate.Reject(new AssetBundleException(error));
            }

            if (bundle != null)
            {
                // A successful download is not resolved here. It is parked until its dependencies
                // are checked.
                OnBundleDownloaded(assetBundleName, bundle);
            }

            // Runs after every download, success or failure, so bundles parked on a dependency
            // that just arrived or failed are settled now.
            CheckPendingAssetBundles();
        }

        protected static void OnBundleDownloaded(string assetBundleName, AssetBundle bundle)
        {
            if (bundle != null)
            {
                LoadedAssetBundle loadedAssetBundle = null;
                EventsManager.SendEvent(new AssetBundleLoadedEvent().Set(assetBundleName));
                loadedAssetBundle = new LoadedAssetBundle(bundle);
                // Dictionary.Add throws if a bundle with this name is already waiting.
                WaitingForDependencies.Add(assetBundleName, loadedAssetBundle);
            }
        }
        /// <summary>
        /// Loads an asset from asset bundle
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="loadedAssetBundle"></param>
        /// <param name="assetName"></param>
        /// <param name="resultPromise"></param>
        /// <returns></returns>
        protected static IEnumerator LoadAssetFromAssetBundle<T>(UnityEngine.AssetBundle loadedAssetBundle, string assetName, Promise<T> resultPromise)
            where T : UnityEngine.Object
        {
            if (loadedAssetBundle == null)
            {
                resultPromise.Reject(new AssetBundleException("Invalid asset bundle"));
                yield break;
            }
            // The first attempt loads by both name and type.
            AssetBundleRequest request = loadedAssetBundle.LoadAssetAsync<T>(assetName);
            yield return request;

            T result = request.asset as T;
            if (result != null)
            {
                resultPromise.Resolve(result);
            }
            else
            {
                // Fix to allow assets with multiple subassets with the same name (e.g. UTY2DAnimations)
                // Search all subassets with matching name (ignore type) instead of searching all assets with matching name & type
                Dictionary<AssetBundle, Object[]> cache = _allAssetsCacheFromBundle;
                Object[] allAssets;
                if (!cache.TryGetValue(loadedAssetBundle, out allAssets))
                {
                    // LoadAllAssets runs at most once per bundle while the entry exists. The array
                    // is reused by later misses and dropped when UnloadAssetBundleInternal unloads
                    // the bundle.
                    allAssets = loadedAssetBundle.LoadAllAssets();
                    _allAssetsCacheFromBundle[loadedAssetBundle] = allAssets;
                }

                for (int i = 0; i < allAssets.Length; ++i)
                {
                    Object asset = allAssets[i];
                    // The name match ignores case, and the first object of type T with this name
                    // is used.
                    if (asset is T && string.Equals(asset.name, assetName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = asset as T;
                        resultPromise.Resolve(result);
                        yield break;
                    }
                }
                // Reached when no asset of type T in the bundle has this name.
                resultPromise.Reject(new AssetBundleException(string.Format("Asset {0} NOT found on AssetBundle", assetName)));
            }
        }

        /// <summary>
        /// Loads all assets from AssetBundle
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="loadedAssetBundle"></param>
        /// <param name="resultPromise"></param>
        /// <returns></returns>
        protected static IEnumerator LoadAllAssetsFromAssetBundle<T>(AssetBundle loadedAssetBundle, Promise<T[]> resultPromise)
            where T : UnityEngine.Object
        {
            if (loadedAssetBundle == null)
            {
                resultPromise.Reject(new AssetBundleException("Invalid asset bundle"));
                yield break;
            }
            AssetBundleRequest request = loadedAssetBundle.LoadAllAssetsAsync<T>();
            yield return request;

            if (request.allAssets != null)
            {
                // ConvertAll with "as T" yields null for any element that is not a T.
                resultPromise.Resolve(Array.ConvertAll(request.allAssets, asset => asset as T));
            }
            else
            {
                resultPromise.Reject(new AssetBundleException(string.Format("Assets " + typeof(T) + " NOT found on AssetBundle")));
            }            
        }

        /// <summary>
        /// Loads Scene async
        /// </summary>
        /// <param name="levelName">LevelName</param>
        /// <param name="isAdditive">using additive mode</param>
        /// <param name="resultPromise"></param>
        /// <returns></returns>
        protected static IEnumerator LoadSceneAsync(string levelName, bool isAdditive, Promise resultPromise)
        {
            // Single mode replaces all loaded scenes, while Additive keeps them.
            var request = isAdditive
                ? SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive)
                : SceneManager.LoadSceneAsync(levelName);
            // SceneManager.LoadSceneAsync returns null when the scene cannot be found.
            if (request == null)
            {
                resultPromise.Reject(new AssetBundleException(string.Format("Scene {0} NOT found", levelName)));
                yield break;
            }
            yield return request;
            // Resolves once the scene load operation has completed.
            resultPromise.Resolve();
        }

        #endregion

        #region LoadedCheck

        /// <summary>
        /// Collects all the dependendent asset bundles and starts the download process for the asset bundles.
        /// </summary>
        private static void CheckPendingAssetBundles()
        {
            // The keys are copied first because entries are removed from WaitingForDependencies
            // inside the loop.
            List<string> assetBundlesWaitingForDependencies = IEnumerableExtensions.ToList(WaitingForDependencies.Keys);
            for (var i = 0; i < assetBundlesWaitingForDependencies.Count; i++)
            { 
                string assetBundle = assetBundlesWaitingForDependencies[i];
                int dependenciesLoadedCount = 0;
                // Without a manifest the list stays empty, so the count check below passes and the
                // bundle resolves. This is how the manifest bundle completes on the first
                // Initialize.
                string[] assetBundleDependencies = new string[0];

                if (AssetBundleManifest != null)
                {
                    assetBundleDependencies = AssetBundleManifest.GetAllDependencies(assetBundle);
                    for (int j = 0; j < assetBundleDependencies.Length; j++)
                    {
                        // Remapped the same way LoadDependencies recorded the names, so lookups
                        // use matching keys.
                        string dependency = RemapVariantName(assetBundleDependencies[j]);

                        // A parked dependency counts as ready even though its own promise is not
                        // resolved yet.
                        if (WaitingForDependencies.ContainsKey(dependency))
                        {
                            dependenciesLoadedCount += 1; // this dependency was downloaded but it's waiting for loading
                        }
                        else
                        {
                            Promise<LoadedAssetBundle> dependencyPromise;
                            // A dependency with no entry failed to download or was unloaded, so it
                            // counts as rejected.
                            AssetBundlesPromises.TryGetValue(dependency, out dependencyPromise);
                            // A pending dependency is neither counted nor fatal, so this bundle
                            // stays parked until a later check.
                            if (dependencyPromise != null && dependencyPromise.State == Statuses.Resolved)
                            {
                                dependenciesLoadedCount += 1; // this dependency is already loaded 
                            }
                            else if (dependencyPromise == null || dependencyPromise.State == Statuses.Rejected)
                            {
                                // One missing or rejected dependency rejects the whole bundle. The
                                // state check keeps the bundle from being rejected twice, and
                                // break skips the remaining dependencies.
                                var assetBundlePromise = AssetBundlesPromises[assetBundle];
                                if (assetBundlePromise.State == Statuses.Pending)
                                {
                                    string error = $"{assetBundle} Failed to load dependency {dependency}";
                                    AssetBundlesPromises.Remove(assetBundle);
                                    WaitingForDependencies.Remove(assetBundle);
                                    assetBundlePromise.Reject(new AssetBundleException(error));
                                }
                                break;
                            }
                        }
                    }
                }

                // Resolves only when every dependency was counted. Example: 3 dependencies with 2
                // resolved and 1 parked gives 3, so the bundle resolves; 2 resolved and 1 pending
                // gives 2, so it keeps waiting. After a rejection the count stays below the length
                // because the loop broke early.
                if (dependenciesLoadedCount == assetBundleDependencies.Length)
                {
                    LoadedAssetBundle loadedAssetBundle = WaitingForDependencies[assetBundle];
                    WaitingForDependencies.Remove(assetBundle);
                    // The entry is removed before Resolve, so any callback run by Resolve sees the
                    // bundle as no longer waiting.
                    AssetBundlesPromises[assetBundle].Resolve(loadedAssetBundle);
                }
            }
        }
        #endregion
        
        #region Debug Log Type

        public enum LogType
        {
            Info = 0,
            Warning = 1,
            Error = 2
        }
        #endregion
    }

}
