/*
 * Maps asset names to bundle names through a list edited in the inspector. The list is copied
 * once, on first access, into a dictionary that ignores letter case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public class AssetBundleNameRoutes : ScriptableObject, IPrepareAssetCallbackReceiver
	{
		[Serializable]
		public class StartsWithRoute
		{
			public string assetName;
			public string assetBundleName;
		}

		[SerializeField]
		[TooltipAttribute("Search all the objects in the hierarchy of the search path")]
		bool _deepSearch;
		
		[ContextMenuItem("FindAssetsAndBundles", "FindAssetsAndBundles"), Type(typeof(UnityEngine.Object))]
		public string assetType = string.Empty;
		public List<StartsWithRoute> startWithRoutes = new List<StartsWithRoute>();

		private Dictionary<string, StartsWithRoute> _startWithRoutesDictionary;

		/// <summary>
		/// The dictionary is built once and kept, so later edits to startWithRoutes are not seen.
		/// Two entries whose names differ only in case, such as "Icon" and "icon", or an entry with
		/// a null name make Add throw.
		/// </summary>
		public Dictionary<string, StartsWithRoute> StartWithRoutesDictionary {
			get {
				if (_startWithRoutesDictionary == null) {
					_startWithRoutesDictionary = new Dictionary<string, StartsWithRoute>(startWithRoutes.Count, StringComparer.OrdinalIgnoreCase);
					for (int i = 0; i < startWithRoutes.Count; i++) {
						_startWithRoutesDictionary.Add(startWithRoutes[i].assetName, startWithRoutes[i]);
					}
				}
				return _startWithRoutesDictionary;
			}
		}
		
		/// <summary>
		/// Looks up the whole name, not a prefix. It returns null for a null name or one with no
		/// entry, and AssetBundlesSystem.GetSprite treats that null as an invalid asset.
		/// </summary>
		public string GetAssetBundleName(string assetName) {
			StartsWithRoute startWithRoute;
			return assetName != null && StartWithRoutesDictionary.TryGetValue(assetName, out startWithRoute) ? startWithRoute.assetBundleName : null;
		}

		public bool OnPrepareAsset() {
			return true;
		}
	}
}
