/*
 * Hands out assets by name, reusing returned instances before loading new ones. GetAsset first
 * takes a live instance from a per-Id pool; otherwise it asks AssetBundlesSystem to load the asset
 * from the bundle named by IProvideBundleName. Loaded assets enter the pool only through
 * ReturnAsset. The pool is keyed by asset.Id but searched by name, so an asset is reused only when
 * its Id matches the requested name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public class AssetLoader<T> where T : Object, IHasStringId
	{
		protected AssetBundlesSystem assetsBundlesSystem;
		protected IProvideBundleName assetBundleNameRoutes;

		protected Dictionary<string, List<T>> _pool = new Dictionary<string, List<T>>();

		public AssetLoader(IProvideBundleName assetBundleNameRoutes) {
			this.assetBundleNameRoutes = assetBundleNameRoutes;
			// AssetBundlesSystem must already be registered when the loader is constructed.
			assetsBundlesSystem = Systems.Get<AssetBundlesSystem>();
		}

		public IPromise<T> GetAsset(string assetName)
		{
			var asset = GetFromPool(assetName);

			if (asset != null)
			{
				var promise = new Promise<T>();
				promise.Resolve(asset);
				return promise;
			}
			return LoadAsset(assetName);
		}

		public virtual void ReturnAsset(T asset)
		{
			AddToPool(asset);
		}
		
		protected void AddToPool(T asset) {
			List<T> list = null;
			// An asset returned for the first time under its Id gets a new list.
			_pool.TryGetValue(asset.Id, out list);

			if (list == null) {
				list = new List<T>();
				_pool.Add(asset.Id, list);
			}

			// A second return of the same instance only logs a warning, so it cannot be handed out
			// twice.
			if (!list.Contains(asset)) {
				list.Add(asset);
			}
			else {
				Debug.LogWarning("Trying to pool an asset that was already pooled, " +
				                 "this should not probably not happen!  Did you dispose the same widget twice? " + asset.Id);
			}
		}

		protected T GetFromPool(string assetName) {
			List<T> pool = null;
			if (assetName != null && _pool.TryGetValue(assetName, out pool)) {
				// Unity's null check also matches destroyed objects, so they are pruned here
				// before the count test.
				pool.RemoveAll(item => item == null);
			}
			if(pool == null || pool.Count == 0) {
				return null;
			}
			var result = pool[0];
			// Null (for example destroyed) entries are dropped above, so the first entry is a
			// live instance and is removed when handed out.
			if (result != null) {
				pool.RemoveAt(0);
			}
			return result;
		}

		protected virtual IPromise<T> LoadAsset(string assetName) {
			// The name provider's answer is passed through unchecked, including a null bundle
			// name.
			return assetsBundlesSystem.LoadAssetAsync<T>(assetBundleNameRoutes.GetAssetBundleName(assetName), assetName);
		}
	}
}
