/*
 * Widget that shows one prefab at a time from a list of asset references, loading each distinct
 * asset on first display. ApplyParameters resets the per-index status and instance arrays.
 * DisplayPrefabWithIndex hides the previous instance and shows or requests the new one.
 * OnPrefabLoaded instantiates the prefab and shares the instance with every index whose asset name
 * matches.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Widgets
{
	public class PrefabDisplayWidget : Widget<PrefabDisplayWidgetParameters>
	{
		private int _currentPrefabIndex;
		private PrefabStatus[] _prefabStatuses;
		private GameObject[] _loadedGameObjects;
		
		protected override IPromise InitializeData()
		{
			ApplyParameters(Model);

			// Skips the initial display when the list is empty.
			if (Model.AssetsToSpawn.Length > 0)
			{
				DisplayPrefabWithIndex(_currentPrefabIndex);
			}
			
			return Promise.Resolved();
		}

		public void DisplayPrefabWithIndex(int currentPrefabIndex)
		{
			// Out-of-range indices are ignored and leave the current prefab shown.
			if (currentPrefabIndex < 0 || currentPrefabIndex >= Model.AssetsToSpawn.Length)
			{
				return;
			}

			int previousIndex = _currentPrefabIndex;
			_currentPrefabIndex = currentPrefabIndex;

			AssetReference assetToLoad = Model.AssetsToSpawn[currentPrefabIndex];
			// An index still loading hides the previous prefab and is shown when the load completes.
			switch (_prefabStatuses[currentPrefabIndex])
			{
				case PrefabStatus.NotLoaded:
					HideGameObjectOfIndex(previousIndex);
					// Marks every index with this asset name as Loading, so a single request
					// serves them all.
					LoadAllAssetsOfName(assetToLoad.AssetName);
					break;
				
				case PrefabStatus.Loading:
					//Will display when loaded
					HideGameObjectOfIndex(previousIndex);
					break;
				
				case PrefabStatus.Loaded:
					HideGameObjectOfIndex(previousIndex);
					ShowGameObject(_loadedGameObjects[_currentPrefabIndex]);
					break;
				
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void LoadAllAssetsOfName(string assetReferenceAssetName)
		{
			for (var i = 0; i < Model.AssetsToSpawn.Length; i++)
			{
				AssetReference asset = Model.AssetsToSpawn[i];
				if (asset.HasReference && assetReferenceAssetName.Equals(asset.AssetName))
				{
					// Entries without a reference are skipped; they were already marked Loaded.
					_prefabStatuses[i] = PrefabStatus.Loading;
				}
			}

			AssetProvider.GetPrefab(assetReferenceAssetName).Then(OnPrefabLoaded);
		}

		private void OnPrefabLoaded(GameObject prefabLoaded)
		{
			if (prefabLoaded != null)
			{
				// One instance is parented under this widget, so DisposeSpawnedChildren destroys
				// it along with the other children.
				GameObject loadedPrefabInstance = Instantiate(prefabLoaded, transform);
				string loadedPrefabName = prefabLoaded.name;
				
				var shouldHideGameObject = true;
				for (var i = 0; i < Model.AssetsToSpawn.Length; i++)
				{
					AssetReference asset = Model.AssetsToSpawn[i];
					if (asset != null)
					{
						// Indices are matched by comparing the loaded prefab's name with each
						// AssetName.
						if (loadedPrefabName.Equals(asset.AssetName))
						{
							_loadedGameObjects[i] = loadedPrefabInstance;
							_prefabStatuses[i] = PrefabStatus.Loaded;

							if (i == _currentPrefabIndex)
							{
								shouldHideGameObject = false;
							}
						}
					}
				}

				if (shouldHideGameObject)
				{
					// Kept hidden unless the index shown now is one of those it was loaded for.
					loadedPrefabInstance.SetActive(false);
				}
			}
		}

		private void ShowGameObject(GameObject loadedGameObject)
		{
			if (loadedGameObject != null)
			{
				loadedGameObject.SetActive(true);
			}
		}
		
		private void HideGameObjectOfIndex(int index)
		{
			GameObject loadedInstance = _loadedGameObjects[index];
			// Unity's bool conversion skips indices that have no instance yet.
			if (loadedInstance)
			{
				loadedInstance.SetActive(false);
			}
		}

		public override void Dispose()
		{
			DisposeSpawnedChildren();
			
			base.Dispose();
		}

		protected override void OnDestroy()
		{
			DisposeSpawnedChildren();

			base.OnDestroy();
		}

		public override void ApplyParameters(PrefabDisplayWidgetParameters parameters)
		{
			base.ApplyParameters(parameters);
			
			DisposeSpawnedChildren();

			Model = parameters;
			// Arrays are resized to the asset count, with every entry starting NotLoaded and
			// without an instance.
			int assetCount = Model.AssetsToSpawn.Length;
			_prefabStatuses = new PrefabStatus[assetCount];
			_loadedGameObjects  = new GameObject[assetCount];
			_currentPrefabIndex = Model.CurrentAssetIndex;

			for (var i = 0; i < assetCount; i++)
			{
				AssetReference asset = Model.AssetsToSpawn[i];
				if (!asset.HasReference)
				{
					// Entries without a reference count as Loaded, so displaying them loads
					// nothing and shows no prefab.
					_prefabStatuses[i] = PrefabStatus.Loaded;
				}
			}
		}

		private void DisposeSpawnedChildren()
		{
			int childCount = transform.childCount;
			for (var i = 0; i < childCount; i++)
			{
				Transform child = transform.GetChild(i);
				Destroy(child.gameObject);
			}
		}

		private enum PrefabStatus
		{
			NotLoaded,
			Loading,
			Loaded
		}
	}
}
