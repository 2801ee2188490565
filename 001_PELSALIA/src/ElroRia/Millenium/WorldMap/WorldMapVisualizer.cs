/*
 * Keeps pooled views in step with the world map objects inside the visible region, and plays
 * appear and disappear effects. Region and visible-area events walk every tile of the visible
 * rectangle. Tiles without a view, or every tile when segment data changed, get their old view
 * recycled and a prefab load started. Views left outside the rectangle are recycled. Views are
 * tracked by tile index, observed-segment events drive the effects, and the stored game state is
 * handed to each new view.
 */
namespace ElroRia.Millenium.WorldMap
{
    using Com.Elroria.Millennium.Protobuf.Worldmap;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.WorldMap.Data;
    using ElroRia.Millenium.WorldMap.Events;
    using ElroRia.Moonshots.Shared;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class WorldMapVisualizer : MonoBehaviour
    {
        /// <summary>
        /// An entry whose WodId matches an object's wod adds "_lvl" to the asset id, plus a clamped
        /// level for player bases and mercenary camps.
        /// </summary>
        [SerializeField] private List<WorldMapAssetProperties> _managedAssets = new List<WorldMapAssetProperties>();

        /// <summary>
        /// Affix formats applied to a wod name to build effect asset ids: appear for new or moved
        /// player bases, disappear for removed objects.
        /// </summary>
        [SerializeField] private Affix _dissapearFormat;
        [SerializeField] private Affix _appearFormat;

        private WorldMapSystem _worldMapSystem;

        /// <summary>
        /// Keyed by tile index from GetTileIndex. A tile is entered only after its prefab load
        /// completes and is removed whenever its view is recycled.
        /// </summary>
        private readonly Dictionary<int, WorldMapObjectView> _worldmapObjectViews = new Dictionary<int, WorldMapObjectView>();
        /// <summary>
        /// Latest load promise per tile index; settled entries stay and are overwritten by the next
        /// load for that tile.
        /// </summary>
        private readonly Dictionary<int, IPromise> _pendingDownload = new Dictionary<int, IPromise>();

        /// <summary>
        /// Last state from GameStateChangedEvent, passed to each new view's UpdateClickable; it
        /// holds the enum default until the first event arrives.
        /// </summary>
        GameStateEnum _activeGameState;

        private void Awake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            this.Listeners().Add<RegionSegmentUpdatedEvent>(OnRegionSegmentUpdatedEvent);
            this.Listeners().Add<WorldMapVisibleRegionUpdatedEvent>(OnWorldMapVisibleRegionUpdatedEvent);
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent);
            this.Listeners().Add<ObservedRegionSegmentUpdatedEvent>(OnObservedRegionSegmentUpdatedEvent);
        }

        private void OnDestroy()
        {
            foreach (var keyValuePair in _worldmapObjectViews)
            {
                var worldMapObjectView = keyValuePair.Value;
                if (worldMapObjectView != null)
                {
                    worldMapObjectView.gameObject.Recycle();
                }
            }

            _worldmapObjectViews.Clear();

            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Entering WORLD_MAP drops every view. The next region update respawns them, since their
        /// tiles are then missing from the dictionary, and those views get the stored state.
        /// </summary>
        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            _activeGameState = eventData.ActiveGameState;

            if(_activeGameState == GameStateEnum.WORLD_MAP)
            {
                foreach (var keyValuePair in _worldmapObjectViews)
                {
                    keyValuePair.Value.gameObject.Recycle();
                }
                _worldmapObjectViews.Clear();
            }
        }

        /// <summary>
        /// Appear effects go only to player bases that are new (no old object) or whose position
        /// changed. Each removed object found among the old objects gets a disappear effect at its
        /// removal position, tagged with the reason.
        /// </summary>
        private void OnObservedRegionSegmentUpdatedEvent(ObservedRegionSegmentUpdatedEvent eventData)
        {
            for (var i = 0; i < eventData.AddedOrUpdatedObjects.Count; i++)
            {
                var worldMapObject = eventData.AddedOrUpdatedObjects[i];
                var oldObjects = eventData.OldObjects[worldMapObject.Id];

                if (worldMapObject.PlayerBaseData == null)
                {
                    continue;
                }

                if (oldObjects == null || (WorldMapCoordinates)worldMapObject.Position != (WorldMapCoordinates)oldObjects.Position)
                {
                    ShowWorldMapObjectEffect(worldMapObject, (WorldMapCoordinates)worldMapObject.Position, _appearFormat);
                }
            }
            for (var i = 0; i < eventData.RemovedObjects.Count; i++)
            {
                var removedObject = eventData.RemovedObjects[i];
                var worldMapObject = eventData.OldObjects[removedObject.WorldMapObjectPosition.ObjectId];
                if (worldMapObject != null)
                {
                    ShowWorldMapObjectEffect(worldMapObject, (WorldMapCoordinates)removedObject.WorldMapObjectPosition.Position, _dissapearFormat, removedObject.Reason.ToString());
                }
            }
        }

        /// <summary>
        /// Segment data changed, so every visible tile is rebuilt; a visible-region change (below)
        /// only fills tiles that have no view yet.
        /// </summary>
        private void OnRegionSegmentUpdatedEvent(RegionSegmentUpdatedEvent eventData)
        {
            UpdateRegionSection(forceUpdate: true);
        }

        private void OnWorldMapVisibleRegionUpdatedEvent(WorldMapVisibleRegionUpdatedEvent eventData)
        {
            UpdateRegionSection(forceUpdate: false);
        }

        private void UpdateRegionSection(bool forceUpdate)
        {
            UpdateRegionSection(_worldMapSystem.VisibleRegionGlobal, forceUpdate);
        }
        /// <summary>
        /// Float bounds are truncated toward zero and both ends are inclusive: xMin -2.7 and xMax
        /// 3.4 visit x = -2 through 3, six columns.
        /// </summary>
        private void UpdateRegionSection(Rect bounds, bool forceUpdate)
        {
            var minX = (int)bounds.xMin;
            var maxX = (int)bounds.xMax;
            var minY = (int)bounds.yMin;
            var maxY = (int)bounds.yMax;

            // Starts as a copy of every tracked view. Each visited tile removes its own entry, so
            // whatever remains lies outside the bounds and is recycled after the walk.
            var toRecycle = new Dictionary<int, WorldMapObjectView>();

            foreach (var keyValuePair in _worldmapObjectViews)
            {
                toRecycle.Add(keyValuePair.Key, keyValuePair.Value);
            }

            for (var y = minY; y <= maxY; y++)
            {
                for (var x = minX; x <= maxX; x++)
                {
                    UpdateTile(forceUpdate, x, y, toRecycle);
                }
            }

            foreach (var keyValuePair in toRecycle)
            {
                _worldmapObjectViews.Remove(keyValuePair.Key);
                keyValuePair.Value.gameObject.Recycle();
            }
        }

        private void UpdateTile(bool forceUpdate, int x, int y, IDictionary<int, WorldMapObjectView> toRecycle)
        {
            var worldmapObjectIndex = _worldMapSystem.GetTileIndex(x, y);

            toRecycle.Remove(worldmapObjectIndex);

            // Without force, a tile that has a view keeps it untouched. A tile without one,
            // including one still loading, goes on to spawn, where a pending load makes the
            // request do nothing.
            var updateView = forceUpdate || !_worldmapObjectViews.ContainsKey(worldmapObjectIndex);
            if (updateView)
            {
                var globalX = x;
                var globalY = y;

                var worldMapObject = _worldMapSystem.GetObjectAt(worldmapObjectIndex);

                // On a forced update the old view is recycled first; if the tile is now empty or
                // its wod is unknown, nothing replaces it.
                if (_worldmapObjectViews.TryGetValue(worldmapObjectIndex, out var worldmapObjectView))
                {
                    RecycleView(worldmapObjectIndex);
                }

                if (worldMapObject != null)
                {
                    var wmo = _worldMapSystem.FindWorldMapObjectWodById(worldMapObject.WodId);

                    if (wmo != null)
                    {
                        SpawnWorldmapObjectView(worldmapObjectIndex, GetAssetId(wmo, worldMapObject), globalX, globalY, worldMapObject);
                    }
                }
            }
        }

        /// <summary>
        /// A load starts only when none exists for this tile or the previous one has settled.
        /// While a load is pending, later requests for the tile are dropped. The pending load
        /// spawns with the data captured when it started, and the view is registered only once the
        /// prefab arrives.
        /// </summary>
        private void SpawnWorldmapObjectView(int worldmapObjectIndex, string assetId, int globalX, int globalY, WorldMapObject worldMapObject)
        {
            if (!_pendingDownload.ContainsKey(worldmapObjectIndex) || _pendingDownload[worldmapObjectIndex].State != Statuses.Pending)
            {
                _pendingDownload[worldmapObjectIndex] = AssetProvider.GetPrefab(assetId)
                    .Then(gameobject =>
                    {
                        InitializeWorldmapObject(gameobject, globalX, globalY, worldMapObject, worldmapObjectIndex);
                    });
            }
        }

        /// <summary>
        /// Unknown wods show nothing. With a specific tag it first tries the formatted id plus "_"
        /// plus the tag, and falls back to the plain formatted id if that load is rejected.
        /// </summary>
        private void ShowWorldMapObjectEffect(WorldMapObject worldMapObject, WorldMapCoordinates coordinates, Affix effectType, string effectSpecific = null)
        {
            var wmo = _worldMapSystem.FindWorldMapObjectWodById(worldMapObject.WodId);

            if (wmo != null)
            {
                var showEffectAction = new Action<GameObject>(prefab =>
                {
                    var go = prefab.GetPoolObject();
                    go.transform.position = _worldMapSystem.GetGlobalPositionInt(coordinates);
                });

                var assetId = effectType.Format(wmo.Name);

                if (!string.IsNullOrEmpty(effectSpecific))
                {
                    var specialAssetId = effectType.Format(wmo.Name) + "_" + effectSpecific;
                    AssetProvider.GetPrefab(specialAssetId).Then(showEffectAction, exception => { AssetProvider.GetPrefab(assetId).Then(showEffectAction); });
                }
                else
                {
                    AssetProvider.GetPrefab(assetId).Then(showEffectAction);
                }
            }
        }

        /// <summary>
        /// Runs when a prefab load resolves, possibly after the tile left the region; such a view
        /// stays registered until the next region update recycles it. Objects without a
        /// WorldMapObjectView are placed but not tracked.
        /// </summary>
        private void InitializeWorldmapObject(GameObject prefab, int globalX, int globalY, WorldMapObject worldMapObject, int worldmapObjectIndex)
        {
            var go = prefab.GetPoolObject();
            var coordinates = _worldMapSystem.GetCoordinatesFromGlobalPosition(globalX, globalY);
            go.transform.position = _worldMapSystem.GetGlobalPosition(coordinates);

            var worldmapObjectView = go.GetComponent<WorldMapObjectView>();

            if (worldmapObjectView != null)
            {
                worldmapObjectView.UpdateClickable(_activeGameState);
                worldmapObjectView.SetupInfo(worldMapObject);

                _worldmapObjectViews[worldmapObjectIndex] = worldmapObjectView;
            }
        }

        private void RecycleView(int worldmapObjectIndex)
        {
            WorldMapObjectView worldMapObjectView = null;

            if (_worldmapObjectViews.TryGetValue(worldmapObjectIndex, out worldMapObjectView))
            {
                _worldmapObjectViews.Remove(worldmapObjectIndex);
                worldMapObjectView.gameObject.Recycle();
            }
        }

        /// <summary>
        /// Example: wod name "Camp" matching a MercenaryCamp entry with levels 1 to 5, and a camp
        /// at level 7, gives "Camp_lvl5". A matching entry of another type adds only "_lvl", and
        /// each matching entry appends again.
        /// </summary>
        private string GetAssetId(IItemWod itemWod, WorldMapObject worldMapObject)
        {
            var assetId = itemWod.Name;

            for (var i = 0; i < _managedAssets.Count; i++)
            {
                var managedAsset = _managedAssets[i];
                if (itemWod.Id == managedAsset.WodId.Id)
                {
                    assetId += "_lvl";

                    if (managedAsset.Type == WorldMapAssetType.PlayerBase)
                    {
                        assetId += Mathf.Clamp(worldMapObject.PlayerBaseData.Level, managedAsset.MinLevel, managedAsset.MaxLevel);
                    }

                    if (managedAsset.Type == WorldMapAssetType.MercenaryCamp)
                    {
                        assetId += Mathf.Clamp(worldMapObject.MercenaryBaseData.Level, managedAsset.MinLevel, managedAsset.MaxLevel);
                    }
                }
            }

            return assetId;
        }

        public WorldMapObjectView GetWorldMapObjectView(int globalTileX, int globalTileY)
        {
            // Y is negated before indexing, so (3, 4) looks up the tile that region updates visit
            // as (3, -4).
            var worldmapIndex = _worldMapSystem.GetTileIndex(globalTileX, -globalTileY);
            return GetWorldMapObjectView(worldmapIndex);
        }

        /// <summary>
        /// Returns null when the tile has no registered view, including while its prefab is still
        /// loading.
        /// </summary>
        public WorldMapObjectView GetWorldMapObjectView(int globalTileIndex)
        {
            _worldmapObjectViews.TryGetValue(globalTileIndex, out var worldmapObjectView);
            return worldmapObjectView;
        }
    }
}
