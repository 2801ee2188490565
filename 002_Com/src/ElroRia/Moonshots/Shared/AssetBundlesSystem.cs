/*
 * Loads and serves content from asset bundles once a fixed startup chain has run. AwakeSystem and
 * PostAwakeSystem get the save system and restore the last bundle version seen. Initialize then
 * points AssetBundleManager at streaming assets or the server, loads the manifest, and compares
 * version.json with the saved version to decide whether to clear the cache. After that it loads
 * the database reference, the variants and the sprite routes, in that order. OnInitialized marks
 * completion: most public loaders check it and, while it is pending, chain themselves onto it, so
 * early calls run once startup is done.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ElroRia.Moonshots.Shared
{
	public class AssetBundlesSystem : MonoBehaviour, ISystem
	{
		/// <summary>
		/// Key under which the last downloaded version text is saved, so the next start can compare
		/// it with the server's version.
		/// </summary>
		protected const string BUNDLES_VERSION_SAVE_KEY = "BUNDLES_VERSION_SAVE_KEY";

		[SerializeField] protected AssetBundlesConfig config;
		[SerializeField] protected AssetBundlesVariants variants = null;

		[SerializeField] [TooltipAttribute("This is the bundle where are all the essential scriptable objects we need")]
		protected string EssentialFilesBundle = "__essentialfiles__/assetbundles";

		[SerializeField] protected string AssetDatabaseReferenceName = "AssetDatabaseReference";

		[SerializeField] protected AssetReference VariantsConfigReference;
		[SerializeField] protected AssetReference AssetBundleNameRoutesSpriteReference;
		protected AssetBundleNameRoutes SpriteRoutes;

		/// <summary>
		/// Resolved only when the whole Initialize chain succeeds. Nothing here rejects it, so
		/// after a failed startup it stays pending.
		/// </summary>
		protected readonly Promise OnInitialized = new Promise();

		public AssetDatabaseReference AssetDatabaseReference { get; protected set; }

		private WidgetLoader _widgetLoader;
		private ISave _saveSystem;

		/// <summary>
		/// 1209600 seconds is 14 days (1209600 / 86400). CleanCache also restores this value after
		/// each clean.
		/// </summary>
		[SerializeField] [TooltipAttribute("Default Expiration Delay for cache in seconds")]
		protected int CacheExpirationDelay = 1209600;

		/// <summary>
		/// Filled from the save system in PostAwakeSystem and compared with the downloaded text in
		/// LoadVersionCoroutine.
		/// </summary>
		private string _lastAssetBundlesVersion = string.Empty;
		public string BundlesVersion { get; protected set; }

		[SerializeField] [UnityEngine.RangeAttribute(0f, 8f)] [TooltipAttribute("Only on Editor")]
		protected float SimulateDelay = 0;

		/// <summary>
		/// Must run before PostAwakeSystem, which uses the _saveSystem set here.
		/// </summary>
		public virtual void AwakeSystem() {
			_saveSystem = Systems.Get<ISave>();
			
			Caching.expirationDelay = CacheExpirationDelay;
		}

		public virtual void PostAwakeSystem() {
			_saveSystem.Load(BUNDLES_VERSION_SAVE_KEY, ref _lastAssetBundlesVersion);
			BundlesVersion = _lastAssetBundlesVersion;
		}
		
		/// <summary>
		/// Runs the chain only while OnInitialized is pending; after that it returns an already
		/// resolved promise. A failure rejects only the returned promise, so a later call starts
		/// the whole chain again.
		/// </summary>
		public IPromise Initialize() {
			Promise result = new Promise();
			if (OnInitialized.State == PromiseState.Pending) {
				AssetBundleManager.Delay = SimulateDelay;
				
				if (config.UseStreamingAssetsOnly) {
					AssetBundleManager.SetSourceAssetBundleURL(AssetBundleManager.GetStreamingAssetsPath());
				}
				else {
					AssetBundleManager.SetSourceAssetBundleURL(config.AssetBundlesServerUrl);
				}

				EventsManager.SendEvent(new AddDebugToolsLabel("Application/Info/AssetBundles Server", AssetBundleManager.BaseDownloadingURL));

				// Initialize AssetBundleManifest which loads the AssetBundleManifest object.
				AssetBundleManager
					.Initialize(GetManifestName())
					.Then(LoadVersion)
					.Then(OnAssetBundleManagerInitialized)
					.Then(() => {
						OnInitialized.Resolve();
						result.Resolve();
					}, exception => { result.Reject(exception); });
			}
			else result.Resolve();

			return result;
		}

		protected virtual IPromise LoadVersion() {
			Promise promise = new Promise();
			StartCoroutine(LoadVersionCoroutine(promise));
			return promise;
		}

		protected virtual IEnumerator LoadVersionCoroutine(Promise resultPromise) {
			// The version file is read from the root of the same base URL the bundles come from.
			WWW download = new WWW(AssetBundleManager.BaseDownloadingURL + "version.json");
			yield return download;

			// On an error nothing is saved, so the stored version stays the same and the next
			// start compares against it again.
			if (!string.IsNullOrEmpty(download.error)) {
				download.Dispose();
				resultPromise.Reject(new AssetBundleException(download.error));
				yield break;
			}

			string currentVersion = download.text;
			// Any difference in an ordinal comparison clears the cache, for example "1.2" against
			// "1.3". CleanCache resets the expiration delay, so the 0 set here lasts only for this
			// step.
			if (string.CompareOrdinal(currentVersion, _lastAssetBundlesVersion) != 0) {
				Caching.expirationDelay = 0;
				CleanCache();
			}

			download.Dispose();

			// The version is saved only after a successful download, so the next start compares
			// against this text.
			_saveSystem.Save(BUNDLES_VERSION_SAVE_KEY, currentVersion);
			BundlesVersion = currentVersion;
			resultPromise.Resolve();
		}

		/// <summary>
		/// Each load starts only after the one before it has resolved, and a rejection skips the
		/// rest.
		/// </summary>
		protected virtual IPromise OnAssetBundleManagerInitialized() {
			return LoadAssetDatabaseReference()
				.Then(LoadVariants)
				.Then(LoadAssetBundleNameRoutes);
		}

		protected virtual IPromise LoadAssetDatabaseReference() {
			return AssetBundleManager
				.LoadAssetAsync<AssetDatabaseReference>(EssentialFilesBundle, AssetDatabaseReferenceName)
				.Then((AssetDatabaseReference database) => {
					AssetDatabaseReference = database;
					AssetDatabaseReference.Init();

					// The widget loader needs the database reference, so the widget methods cannot
					// be used until this step has run.
					_widgetLoader = new WidgetLoader(AssetDatabaseReference, transform);

					EventsManager.SendEvent(new AddDebugToolsLabel("Application/Info/AssetBundles Version", AssetDatabaseReference.Version));
				});
		}

		protected virtual IPromise LoadVariants() {
			// Variants assigned in the inspector are used as they are; only when none are assigned
			// is the asset loaded from VariantsConfigReference.
			if (variants != null) {
				UpdateActiveVariants();
				return Promise.Resolved();
			}

			return AssetBundleManager.LoadAssetAsync<AssetBundlesVariants>(VariantsConfigReference.AssetBundleName, VariantsConfigReference.AssetName)
				.Then((AssetBundlesVariants assetBundlesVariants) => {
					variants = assetBundlesVariants;
					UpdateActiveVariants();
				});
		}

		protected virtual void UpdateActiveVariants() {
			AssetBundleManager.ActiveVariants = variants.GetActiveVariantArray();
		}

		protected virtual IPromise LoadAssetBundleNameRoutes() {
			return AssetBundleManager.LoadAssetAsync<AssetBundleNameRoutes>(AssetBundleNameRoutesSpriteReference.AssetBundleName, AssetBundleNameRoutesSpriteReference.AssetName)
				.Then((AssetBundleNameRoutes routes) => { SpriteRoutes = routes; });
		}

		protected virtual string GetManifestName() {
			return Utility.GetPlatformName();
		}

		/// <summary>
		/// Sets a 1-second expiration for the clean, then restores the configured delay.
		/// </summary>
		public void CleanCache() {
			Caching.expirationDelay = 1;
			var cacheCleaned = Caching.CleanCache();
			Caching.expirationDelay = CacheExpirationDelay;
		}

		/// <summary>
		/// Uses SpriteRoutes directly without waiting on OnInitialized, so it needs startup to be
		/// complete. A null or unknown id gives false.
		/// </summary>
		public bool SpriteExists(string assetId)
		{
			return !String.IsNullOrEmpty(SpriteRoutes.GetAssetBundleName(assetId));
		}

		/// <summary>
		/// An id with no route gives a rejected promise whose message includes the id, so no load
		/// is tried with a null bundle name.
		/// </summary>
		public IPromise<Sprite> GetSprite(string assetId) {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => GetSprite(assetId));
			}
			var assetBundle = SpriteRoutes.GetAssetBundleName(assetId);
			if (String.IsNullOrEmpty(assetBundle))
			{
				var promise = new Promise<Sprite>();
				promise.Reject(new AssetBundleException($"Invalid Asset:{assetId}"));
				return promise;
			}
			return LoadAssetAsync<Sprite>(assetBundle, assetId);
		}
		
		/// <summary>
		/// This overload waits for startup. The Widget overload and ReturnWidget below do not wait
		/// and need _widgetLoader to exist already.
		/// </summary>
		public IPromise<Widget> GetWidget(string assetId, object model, Transform parent = null) {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => GetWidget(assetId, model, parent));
			}

			return _widgetLoader.GetAsset(assetId, model, parent);
		}

		public IPromise<GameObject> GetPrefab(string assetId) {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => GetPrefab(assetId));
			}
			// The bundle name comes from the database reference, not from the sprite routes.
			return LoadAssetAsync<GameObject>(AssetDatabaseReference.GetAssetBundleName(assetId), assetId);
		}

		public IPromise<Widget> GetWidget(Widget asset, object model, Transform parent = null) {

			return _widgetLoader.GetAsset(asset, model, parent);
		}
		
		public void ReturnWidget(Widget asset) {

			_widgetLoader.ReturnAsset(asset);

		}

		/// <summary>
		/// Does not wait for startup; AssetDatabaseReference is unset until
		/// LoadAssetDatabaseReference has run.
		/// </summary>
		public AssetInformation GetAssetInformation(string guid) {
			return AssetDatabaseReference.GetAssetInformation(guid);
		}

		public virtual IPromise LoadSceneAsync(AssetReference assetReference, bool isAdditive) {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => LoadSceneAsync(assetReference, isAdditive));
			}

			return AssetBundleManager.LoadSceneAsync(assetReference.AssetBundleName, assetReference.AssetName, isAdditive);
		}

		public virtual IPromise LoadSceneAsync(string sceneBundleName, string sceneName, bool isAdditive) {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => LoadSceneAsync(sceneBundleName, sceneName, isAdditive));
			}
			return AssetBundleManager.LoadSceneAsync(sceneBundleName, sceneName, isAdditive);
		}

		/// <summary>
		/// After startup it forwards to the string overload, which checks OnInitialized again and
		/// then calls AssetBundleManager.
		/// </summary>
		public IPromise<T> LoadAssetAsync<T>(AssetReference assetReference) where T : UnityEngine.Object {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => LoadAssetAsync<T>(assetReference));
			}
			return LoadAssetAsync<T>(assetReference.AssetBundleName, assetReference.AssetName);
		}

		public IPromise<T> LoadAssetAsync<T>(string assetBundleName, string assetName) where T : UnityEngine.Object {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => LoadAssetAsync<T>(assetBundleName, assetName));
			}
			return AssetBundleManager.LoadAssetAsync<T>(assetBundleName, assetName);
		}
		
		public IPromise<T[]> LoadAllAssetsAsync<T>(string assetBundleName) where T : UnityEngine.Object {
			if (OnInitialized.State == PromiseState.Pending) {
				return OnInitialized.Then(() => LoadAllAssetsAsync<T>(assetBundleName));
			}
			return AssetBundleManager.LoadAllAssetsAsync<T>(assetBundleName);
		}
	}
}
