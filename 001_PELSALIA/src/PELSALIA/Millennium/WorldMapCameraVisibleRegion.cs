/*
 * Computes the part of the world map the camera can see, as a rectangle in map coordinates and one
 * in global x/z, and stores both in WorldMapSystem and an update event. It casts the four screen
 * corners onto the y = 0 plane, takes their bounding box, and keeps the offset between the tracked
 * position and that box's centre. Later camera moves just re-centre the cached rectangles by that
 * offset. Zoom changes, or a first update with no valid viewport, recompute the box. The component
 * enables itself only in the listed game states.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class WorldMapCameraVisibleRegion : MonoBehaviour
    {
        /// <summary>
        /// Indices into _corners for each screen corner.
        /// </summary>
        private const int RIGHT_TOP = 0;
        private const int LEFT_TOP = 1;
        private const int LEFT_BOTTOM = 2;
        private const int RIGHT_BOTTOM = 3;

        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private List<GameStateEnum> _gameStates;

        /// <summary>
        /// Plane through the origin spanned by x and z, so it is the ground plane y = 0.
        /// </summary>
        private Plane _plane = new Plane(Vector3.zero, Vector3.right, Vector3.back); // XZ-Ebene

        public Vector3[] _corners;
        /// <summary>
        /// Tracked position minus the centre of the visible global rectangle, kept so later moves
        /// can re-centre without new raycasts.
        /// </summary>
        private Vector3 _centerDelta;

        private Rect _visibleRegion;
        private Rect _visibleRegionGlobal;

        /// <summary>
        /// True once a camera-based rectangle was built; cleared on disable so it is rebuilt after
        /// re-enabling.
        /// </summary>
        private bool _cameraViewportRect;
        private WorldMapVisibleRegionUpdatedEvent _updatedEvent;
        private WorldMapSystem _worldMapSystem;

        protected virtual void Awake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _updatedEvent = new WorldMapVisibleRegionUpdatedEvent();

            _corners = new Vector3[4];

            // Registered once in Awake and not removed in OnDisable, so it still runs while
            // disabled and can enable the component again.
            this.Listeners().Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent);
        }

        protected virtual void OnEnable()
        {
            AddListeners();
        }

        protected virtual void OnDisable()
        {
            RemoveListeners();

            _cameraViewportRect = false;
        }

        protected virtual void AddListeners()
        {
            this.Listeners().Add<WorldMapCameraMovedEvent>(OnWorldMapCameraMovedEvent)
                            .Add<CameraZoomUpdatedEvent>(OnCameraZoomUpdatedEvent);
        }

        protected virtual void RemoveListeners()
        {
            this.Listeners().Remove<WorldMapCameraMovedEvent>(OnWorldMapCameraMovedEvent)
                            .Remove<CameraZoomUpdatedEvent>(OnCameraZoomUpdatedEvent);
        }

        private void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData)
        { 
            // Setting enabled runs OnEnable or OnDisable, which add or drop the move and zoom
            // listeners.
            base.enabled = _gameStates.Contains(eventData.ActiveGameState);
        }

        private void OnWorldMapCameraMovedEvent(WorldMapCameraMovedEvent eventData)
        {
            UpdateVisibleRegion();
        }

        private void OnCameraZoomUpdatedEvent(CameraZoomUpdatedEvent eventData)
        {
            // Zoom changes the visible extent, so the box is rebuilt before it is re-centred.
            UpdateCameraViewportRect();
            UpdateVisibleRegion();
        }

        public void UpdateCameraViewportRect()
        {
            if(_camera != null && _camera.gameObject.activeInHierarchy && _camera.enabled)
            {
                _corners[RIGHT_TOP] = ScreenToWorldMapPoint(new Vector3(_camera.pixelWidth, _camera.pixelHeight));
                _corners[LEFT_TOP] = ScreenToWorldMapPoint(new Vector3(0f, _camera.pixelHeight));
                _corners[LEFT_BOTTOM] = ScreenToWorldMapPoint(new Vector3(0f, 0f));
                _corners[RIGHT_BOTTOM] = ScreenToWorldMapPoint(new Vector3(_camera.pixelWidth, 0f));

                float minX, minZ;
                minX = minZ = float.PositiveInfinity;

                float maxX, maxZ;
                maxX = maxZ = float.NegativeInfinity;

                // Axis-aligned bounding box of the four ground points; under a tilted perspective
                // they form a trapezoid, not a rectangle.
                for(int i = 0; i < _corners.Length; i++)
                {
                    minX = Mathf.Min(minX, _corners[i].x);
                    minZ = Mathf.Min(minZ, _corners[i].z);

                    maxX = Mathf.Max(maxX, _corners[i].x);
                    maxZ = Mathf.Max(maxZ, _corners[i].z);
                }

                Vector2 size = new Vector2(maxX - minX, maxZ - minZ);
                if(size.x > 0f && size.y > 0f) // Size can be negative if camera is not active --> clipping
                {
                    // Map origin taken from the minimum-x, maximum-z corner; the size stays in
                    // global units.
                    WorldMapCoordinates coordinates = _worldMapSystem.GetCoordinatesFromGlobalPosition(minX, maxZ);

                    // Modify the visible wordlmap rect
                    _visibleRegion = new Rect((Vector2)coordinates, size);
                    _visibleRegionGlobal = new Rect(minX, minZ, size.x, size.y);

                    Vector3 position = _worldMapSystem.CurrentGlobalPosition;
                    // Offset of the tracked position from the box centre, on x and z only.
                    _centerDelta = new Vector3(position.x - _visibleRegionGlobal.center.x,
                                               0f,
                                               position.z - _visibleRegionGlobal.center.y);

                    _cameraViewportRect = true;
                }
            }
            else
            {
                // The fallback does not set _cameraViewportRect, so each UpdateVisibleRegion tries
                // the camera again.
                UpdateFallbackViewportRect();
            }
        }

        private void UpdateFallbackViewportRect()
        {
            WorldMapCoordinates coordinates = _worldMapSystem.CurrentCoordinates;
            Vector3 currentGlobalPosition = _worldMapSystem.CurrentGlobalPosition;

            float size = 10f;
            // A 20 by 20 box centred on the current position. Example: global (100, 0, 50) gives x
            // 90..110 and z 40..60, so the centre delta is zero.
            _visibleRegion = new Rect(coordinates.X - size, coordinates.Y - size, size * 2f, size * 2f);
            _visibleRegionGlobal = new Rect(currentGlobalPosition.x - size, currentGlobalPosition.z - size, size * 2f, size * 2f);

            _centerDelta = new Vector3(currentGlobalPosition.x - _visibleRegionGlobal.center.x,
                                        0f,
                                        currentGlobalPosition.z - _visibleRegionGlobal.center.y);
        }

        public Vector3 ScreenToWorldMapPoint(Vector3 screenPoint)
        {
            float enter = 0.0f;
            Ray ray = _camera.ScreenPointToRay(screenPoint);
            // enter is the distance along the ray to the y = 0 plane; the returned point is taken
            // at that distance.
            _plane.Raycast(ray, out enter);

            Vector3 hitPoint = ray.GetPoint(enter);

            return hitPoint;
        }

        public void UpdateVisibleRegion()
        {
            if(!_cameraViewportRect)
            {
                UpdateCameraViewportRect();
            }

            // Centre of the visible area follows the current position, shifted by the stored
            // offset.
            Vector3 position = _worldMapSystem.CurrentGlobalPosition - _centerDelta;
            _visibleRegionGlobal.center = new Vector2(position.x, position.z);
            _visibleRegion.center = (Vector2)_worldMapSystem.GetCoordinatesFromGlobalPosition(position.x, position.z);

            // One reused event instance carries the same rectangles that are stored on the system.
            _worldMapSystem.VisibleRegion = _updatedEvent.VisibleRegion = _visibleRegion;
            _worldMapSystem.VisibleRegionGlobal = _updatedEvent.VisibleRegionGlobal = _visibleRegionGlobal;

            EventsManager.SendEvent(_updatedEvent);
        }
    }
}
