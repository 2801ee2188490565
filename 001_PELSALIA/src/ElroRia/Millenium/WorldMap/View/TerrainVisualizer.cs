/*
 * Streams terrain obstacle objects around the camera. Each visible-region event updates CurrentPos
 * and runs UpdateObstacles. That recycles far obstacles, walks the padded tile range of the
 * current region and requests a prefab for each obstacle tile not yet shown, plus the nearest
 * spaceport. Prefabs load asynchronously: _downloading blocks duplicate requests for a tile while
 * its load is pending, and _obstacleViews holds spawned views by tile key, with at most one view
 * per key.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
    /// <summary>
    /// Represents a terrain visualizer that handles the display and management of obstacles in an RTS game world.
    /// </summary>
    public class TerrainVisualizer : MonoBehaviour
    {
        /// <summary>
        /// Prefix for the obstacle prefab name.
        /// </summary>
        public string ObstaclePrefix = "obstacle_";

        [Tooltip("Padding outside of visible area to display obstacles")]
        public int DisplayPadding = 10;
        [Tooltip("Padding outside of display area for keeping obstacles before being removed")]
        public float RecyclePadding = 5;
        [Tooltip("Size of the spaceport including unstable terrain area")]
        public Vector2 SpaceportSize = new Vector2(40, 40);

        /// <summary>
        /// Pending prefab loads by tile key. An entry is removed once the load's success callback
        /// runs.
        /// </summary>
        private Dictionary<int, IPromise<GameObject>> _downloading = new Dictionary<int, IPromise<GameObject>>();
        /// <summary>
        /// Spawned views by tile key, computed as regionId * width * height + x + y * width.
        /// </summary>
        private Dictionary<int, ObstacleView> _obstacleViews = new Dictionary<int, ObstacleView>();
        private WorldMapSystem _worldMapSystem;
        private int _regionWidth;
        private int _regionHeight;
        private System.Action<System.Exception> OnObstacleLoadFailAction;


        private int _currentRegionId = -1;

        /// <summary>
        /// Current position of the camera, used to decide which obstacles are displayed.
        /// </summary>
        public Vector2 CurrentPos = Vector2.zero;

        /// <summary>
        /// Gets the offset position of the client.
        /// </summary>
        /// <value>
        /// The offset position.
        /// </value>
        public Vector2 OffsetPosition
        {
            get
            {
                // Floors each component, so (-3.2, 5.7) becomes (-4, 5).
                return new Vector2(Mathf.FloorToInt(CurrentPos.x), Mathf.FloorToInt(CurrentPos.y));
            }
        }

        void Start()
        {
            // The method group is converted to a delegate once, so each prefab request reuses it.
            OnObstacleLoadFailAction = OnObstacleLoadFail;
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _regionWidth = _worldMapSystem.RegionWidth;
            _regionHeight = _worldMapSystem.RegionHeight;
            EventsManager.AddListener<WorldMapVisibleRegionUpdatedEvent>(OnWorldMapVisibleRegionUpdatedEvent);
        }

        void OnDestroy()
        {
            // Returns every live view and its model to the pool before the dictionary is cleared.
            foreach (var keyValuePair in _obstacleViews)
            {
                var view = keyValuePair.Value;
                if (view != null)
                {
                    view.RecycleModel();
                    view.gameObject.Recycle();
                }
            }
        
            _obstacleViews.Clear();
        
            EventsManager.RemoveListener<WorldMapVisibleRegionUpdatedEvent>(OnWorldMapVisibleRegionUpdatedEvent);
        }

        public void OnWorldMapVisibleRegionUpdatedEvent(WorldMapVisibleRegionUpdatedEvent eventData)
        {
            // The camera's world z becomes CurrentPos.y, so CurrentPos lives in the x/z plane.
            CurrentPos.x = _worldMapSystem.CurrentGlobalPosition.x;
            CurrentPos.y = _worldMapSystem.CurrentGlobalPosition.z;
            UpdateObstacles();
        }
    
        /// <summary>
        /// Updates the obstacles in the terrain visualization.
        /// </summary>
        void UpdateObstacles()
        {
            // Tile range of the visible region, widened by DisplayPadding and clamped to the
            // region. For example, xMin 5 with padding 10 gives -5, which clamps to 0.
            var xMin = Mathf.Clamp((int)_worldMapSystem.VisibleRegion.xMin - DisplayPadding, 0, _worldMapSystem.RegionWidth - 1);
            var xMax = Mathf.Clamp((int)_worldMapSystem.VisibleRegion.xMax + DisplayPadding, 0, _worldMapSystem.RegionWidth - 1);
            var yMin = Mathf.Clamp((int)_worldMapSystem.VisibleRegion.yMin - DisplayPadding, 0, _worldMapSystem.RegionHeight - 1);
            var yMax = Mathf.Clamp((int)_worldMapSystem.VisibleRegion.yMax + DisplayPadding, 0, _worldMapSystem.RegionHeight - 1);

            // Recycling runs first, so obstacles beyond the recycle margin are freed before new
            // tiles are requested.
            RecycleObstacles();
            var regionId = _worldMapSystem.CurrentCoordinates.RegionId;
            _currentRegionId = regionId;
            var cameraXOffset = WorldMapSystem.GlobalToInt(CurrentPos.x / _regionWidth, 1);
            var cameraYOffset = WorldMapSystem.GlobalToInt(CurrentPos.y / _regionHeight, 1);
            var regionData = _worldMapSystem.WorldMapData.GetRegionData(_currentRegionId);
            for (var y = yMin; y <= yMax; ++y)
            {
                for (var x = xMin; x <= xMax; ++x)
                {
                    SpawnObstacle(regionData, regionId, x, y, cameraXOffset, cameraYOffset);
                }
            }

            //spawn spaceport obstacle
            var sp = _worldMapSystem.GetClosestSpaceportCoordinates(_worldMapSystem.CurrentCoordinates);
            var spPos = _worldMapSystem.GetGlobalPosition(sp);
            // The spaceport is checked in global units with its own SpaceportSize, apart from the
            // tile loop, so it can spawn even when its tile is outside the padded range.
            if (IsObstacleVisible(spPos.x, spPos.z, SpaceportSize, DisplayPadding))
            {
                SpawnObstacle(regionData, regionId, sp.X, sp.Y, cameraXOffset, cameraYOffset);
            }
        }
    
        private void SpawnObstacle(RegionData regionData, int regionId, int x, int y, int offsetX, int offsetY)
        {
            // With width and height 100, region 2, x 3 and y 4, localIndex is 403 and the key is
            // 20403. When CurrentPos.x is negative the column maps to -(100 - 3) = -97; when
            // CurrentPos.y is zero or positive the row maps to 100 - 4 = 96. The offset times the
            // region size is then added.
            var localIndex = x + y * _regionWidth;
            var posX = (Mathf.Sign(CurrentPos.x) < 0 ? -(_regionWidth - x) : x) + offsetX * _regionWidth;
            var posY = (Mathf.Sign(CurrentPos.y) < 0 ? -y : _regionHeight - y) + offsetY * _regionHeight;
            var obstacleObjectIndex = Mathf.FloorToInt(regionId * _regionWidth * _regionHeight + localIndex);
            // Tiles that already have a view are skipped, and tiles without obstacle data spawn
            // nothing.
            if (!_obstacleViews.ContainsKey(obstacleObjectIndex))
            {
                var tileData = regionData.GetTileObstacleData(localIndex);
                if (tileData != null)
                {
                    SpawnObstacles(obstacleObjectIndex, posX, posY, regionId, tileData);
                }
            }
        }

        private bool IsObstacleVisible(float xPos, float yPos, Vector2 size, float padding)
        {
            // Compares the camera distance on each axis with half the sum of visible size and
            // object size, plus padding. For example, visible width 60, size 40 and padding 10
            // allow 60 units.
            return Mathf.Abs(xPos - CurrentPos.x) <= (_worldMapSystem.VisibleRegionGlobal.width + size.x) * 0.5f + padding &&
                   Mathf.Abs(yPos - CurrentPos.y) <= (_worldMapSystem.VisibleRegionGlobal.height + size.y) * 0.5f + padding;
        }
    
        /// <summary>
        /// Recycles the obstacles that are not visible within the current viewport.
        /// The recycled obstacles are returned to the pool together with their models.
        /// </summary>
        private void RecycleObstacles()
        {
            // Keys are copied first because views are removed from the dictionary inside the loop.
            var keys = new int[_obstacleViews.Keys.Count];
            _obstacleViews.Keys.CopyTo(keys, 0);
            for (var i = 0; i < keys.Length; i++)
            {
                if (_obstacleViews.TryGetValue(keys[i], out var view))
                {
                    // The recycle margin adds RecyclePadding to DisplayPadding, so it is wider
                    // than the padding used for the spaceport spawn check.
                    float padding = DisplayPadding + RecyclePadding;
                    if (!IsObstacleVisible(view.transform.position.x, view.transform.position.z, view.Size, padding))
                    {
                        view.RecycleModel();
                        _obstacleViews.Remove(keys[i]);
                        view.gameObject.Recycle();
                    }
                }
            }
        }
    
    
        private void SpawnObstacles(int obstacleObjectIndex, float x, float y, int regionId, TileObstacleData tileData)
        {
            if (_downloading.ContainsKey(obstacleObjectIndex))
                return;
               
            var tileId = tileData.TileId;
            // The tile id is split by the divider. The remainder picks the prefab (index 7 with
            // the default prefix gives "obstacle_07"), and the quotient is later passed to
            // SetRandomModel.
            var obstacleIndex = tileId % _worldMapSystem.ColorTileIds.ObstaclePivotOffsetDivider;
            var obstacleName = string.Format("{0}{1:D2}", ObstaclePrefix, obstacleIndex);
            var prefabPromise = Systems.Get<AssetBundlesSystem>().GetPrefab(obstacleName);
            _downloading[obstacleObjectIndex] = prefabPromise;
            // The continuation captures this tile's arguments. On failure only a warning is
            // logged.
            prefabPromise.Then((prefab) => SpawnObstacle(obstacleObjectIndex, x, y, regionId, tileData, prefab, obstacleName), OnObstacleLoadFailAction);
        }
        
        private void SpawnObstacle(int obstacleObjectIndex, float x, float y, int regionId, TileObstacleData tileData, GameObject prefab, string obstacleName)
        {
            var obstacleObject = prefab.GetPoolObject();
            if (obstacleObject != null)
            {
                obstacleObject.transform.position = new Vector3(x, 0, y);
                obstacleObject.name = obstacleName;
                obstacleObject.gameObject.layer = 8;
                
                var obstacleView = obstacleObject.GetComponent<ObstacleView>();
                // The first argument combines the tile key with regionId + 1, and the third is the
                // tile id divided by the divider.
                obstacleView.SetRandomModel(obstacleObjectIndex * (regionId + 1), tileData, tileData.TileId / _worldMapSystem.ColorTileIds.ObstaclePivotOffsetDivider);

                _obstacleViews.Add(obstacleObjectIndex, obstacleView);
            }
            // The pending entry is cleared even when no pool object came back, so a later update
            // may request the tile again.
            _downloading.Remove(obstacleObjectIndex);
        }
        
        void OnObstacleLoadFail(System.Exception ex)
        {
            Debug.LogWarning(ex);
        }
    }
}
