/*
 * Tiles pooled overlay objects over the regions around the current global position and skips the
 * player's own region, while the game state is one of _overlayGameStates. Awake caches the region
 * size and draws once if such a state is already active. State events either start a per-frame
 * UpdateOverlay and draw, or stop it and return every tile to the pool. UpdateOverlay redraws only
 * when the region under the current position changes. Tiles are kept one per region id in
 * _overlayByRegionIndex and reused across redraws.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldMapOverlay : MonoBehaviour
    {
        private int PlayerRegionId { get { return _worldMapSystem.PlayerBasePosition.RegionId; } }
        private int RegionIdAtCurrentPosition { get { return _worldMapSystem.GetRegionIdFromPosition(_worldMapSystem.CurrentGlobalPosition.x, _worldMapSystem.CurrentGlobalPosition.z); } }

        /// <summary>
        /// direction the overlay will be drawn in respect to the world origin
        /// increase to make the overlay larger towards X-Axis
        /// </summary>
        [SerializeField]
        private int _overlayXDirection = 3;

        /// <summary>
        /// direction the overlay will be drawn in respect to the world origin
        /// increase to make the overlay larger towards Z-Axis
        /// </summary>
        [SerializeField]
        private int _overlayZDirection = 3;

        [SerializeField]
        private GameObject _overlayObject;

        [SerializeField]
        private List<GameStateEnum> _overlayGameStates;

        private int _regionWidth;
        private int _regionHeight;
        /// <summary>
        /// The region id under the current position at the last draw, which UpdateOverlay compares
        /// to decide whether to redraw.
        /// </summary>
        private int _currentRegionId;

        private WorldMapSystem _worldMapSystem;

        /// <summary>
        /// Holds one tile per region id, and every tile in it is taken from the pool.
        /// </summary>
        private Dictionary<int, GameObject> _overlayByRegionIndex = new Dictionary<int, GameObject>();

        #region UnityMethods

        void Awake()
        {
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent);
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _regionHeight = _worldMapSystem.RegionHeight;
            _regionWidth = _worldMapSystem.RegionWidth;
            if( _overlayGameStates.Contains (Systems.Get<IGameStateTrackingSystem>().GetCurrentGameState())){
                DrawOverlay();
            }
          
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {

            if(_overlayGameStates.Contains (eventData.ActiveGameState)){
                // This is seeded with the player's region, so if the current position lies in
                // another region the first UpdateOverlay draws once more.
                _currentRegionId = PlayerRegionId;
                UpdatesManager.AddUpdate(UpdateOverlay, this);
                DrawOverlay();
            }
            else{
                UpdatesManager.RemoveUpdate(UpdateOverlay);
                ReturnToPool();
            }
        }

        private void UpdateOverlay()
        {
            // The current region is computed again for the assignment, but it gives the same value
            // within one call.
            if (_currentRegionId != RegionIdAtCurrentPosition)
            {
                _currentRegionId = RegionIdAtCurrentPosition;
                DrawOverlay();
            }
        }

        #endregion UnityMethods

        #region PrivateMethodes
        /// <summary>
        /// The origin snaps X down and Z up to a region boundary. With width and height 100 and a
        /// position of (250, 250), the origin is (200, 300). With a direction of 3, maxwidth is
        /// 300, so i runs from -100 to 400, giving 6 columns, and the grid is 6 by 6 cells.
        /// </summary>
        private void DrawOverlay()
        {
            float currentOrigin_X = Mathf.FloorToInt(_worldMapSystem.CurrentGlobalPosition.x / _regionWidth) * _regionWidth;
            float currentOrigin_Z = Mathf.CeilToInt(_worldMapSystem.CurrentGlobalPosition.z / _regionHeight) * _regionHeight;

            int maxwidth = _overlayXDirection * _regionWidth;
            int maxheight = _overlayZDirection * _regionHeight;

            for (float i = currentOrigin_X - maxwidth; i < currentOrigin_X + maxwidth; i += _regionWidth)
            {
                for (float j = currentOrigin_Z - maxheight; j < currentOrigin_Z + maxheight; j += _regionHeight)
                {
                    int playerRegion = _worldMapSystem.GetRegionIdFromPosition(i, j);
                    // Cells in the player's own region get no tile, and any tile already held for
                    // that region is recycled and dropped.
                    if (playerRegion != PlayerRegionId)
                    {
                        SpawnOverlay(i, j, playerRegion);
                    }
                    else if (_overlayByRegionIndex.ContainsKey(playerRegion))
                    {
                        _overlayByRegionIndex[playerRegion].Recycle();
                        _overlayByRegionIndex.Remove(playerRegion);
                    }
                }
            }
        }

        /// <summary>
        /// return all spawned object to object pool
        /// </summary>
        /// <returns>void</returns>
        private void ReturnToPool()
        {
            if (_overlayByRegionIndex.Count <= 0)
                return;

            foreach (var item in _overlayByRegionIndex)
            {
                item.Value.Recycle();
            }
            // The dictionary is cleared only after the loop, because removing entries while
            // enumerating it would throw.
            _overlayByRegionIndex.Clear();
        }

        /// <summary>
        /// spawn object in overlay at given position
        /// </summary>
        /// <param name="xPos">xPos</param>
        /// <param name="zPos">zPos</param>
        /// <param name="regionId">regionId</param>
        private void SpawnOverlay(float xPos, float zPos, int regionId)
        {
            GameObject overlayObject = GetOverlayObject(regionId);
            // The id is padded to two digits, e.g. region 7 gives "RegionOverlay07".
            overlayObject.name = string.Format("RegionOverlay{0:D2}", regionId);
            overlayObject.transform.position = new Vector3(xPos, 0.05f, zPos);
            // Assigning by key replaces any earlier tile for the region, which is the same object
            // when GetOverlayObject reused it.
            _overlayByRegionIndex[regionId] = overlayObject;
            ShaderHelper.ApplyShaders(overlayObject);
        }

        /// <summary>
        /// retrieves overlay object from pool
        /// </summary>
        /// <param name="regionId">regionId</param>
        /// <returns>gameobject</returns>
        private GameObject GetOverlayObject(int regionId)
        {
            GameObject _prefab;
            // An existing tile for the region is reused, so repeated draws move that tile instead
            // of taking new pool objects.
            if (_overlayByRegionIndex.TryGetValue(regionId, out _prefab))
            {
                return _prefab;
            }
            return _overlayObject.GetPoolObject();
        }

        private void OnDestroy()
        {
            // Tiles are pooled first, then the per-frame update and the state listener are
            // removed.
            ReturnToPool();
            UpdatesManager.RemoveUpdate(UpdateOverlay);
            EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        #endregion PrivateMethodes
    }
}
