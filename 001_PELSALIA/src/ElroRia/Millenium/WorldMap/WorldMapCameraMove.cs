/*
 * Moves the world-map camera, keeps the shared WorldMapSystem's current coordinates in step with
 * it, and asks for world-map objects once the camera has settled. Every move goes through Move or
 * UpdateCoordinates, which call SetCurrentCoordinates; that writes the coordinates and sends
 * WorldMapCameraMovedEvent, which the visible-region component listens for. Object requests go
 * through a single polling coroutine, guarded by _running, that waits until the camera has stood
 * still for 0.1 s. Distance and time filters skip requests for small moves. While following, the
 * camera eases toward a target each frame until the target goes inactive or following is cancelled
 * by an event.
 */
using System.Collections;
using PELSALIA.Millennium;
using ElroRia.Millenium.Cameras;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldMapCameraMove : CameraMove
    {
        /// <summary>
        /// Share of the remaining distance to the follow target covered each frame.
        /// </summary>
        private const float TRANSLATE_FACTOR = 0.25f;

        private WorldMapSystem _worldMapSystem;
        /// <summary>
        /// Position at the last 0.1 s poll; the request fires only when the camera is still there.
        /// </summary>
        private Vector3 _previousPosition;
        private Vector3 _previousWorldMapUpdatePosition;
        private float _previousWorldMapUpdateTime;
        private bool _running = false;
        /// <summary>
        /// Once set, stays set until a request is sent, so later polls skip the distance and time
        /// filters.
        /// </summary>
        private bool _shouldUpdateWorldMap;

        public Vector3 FollowOffset = new Vector3(-0.25f, 0f, -0.25f);
        public float WorldMapUpdateDistanceFilter = 1f;
        public float WorldMapUpdateTimeFilter = 5f;

        private IWorldmapCameraFollowObject _followObject;
        private CameraMoveState _moveState;

        /// <summary>
        /// Writes through this setter are dropped while following, so only Follow and
        /// StopFollowing, which write the field directly, can enter or leave that state.
        /// </summary>
        protected override CameraMoveState MoveState
        {
            get { return _moveState; }
            set
            {
                if (_moveState != CameraMoveState.Following)
                {
                    _moveState = value;
                }
            }
        }

        protected override void Awake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            base.Awake();
        }

        protected override void OnEnable()
        {
            // A request coroutine stopped by deactivation never clears the flag itself.
            _running = false;
            base.OnEnable();
            WorldMapCameraVisibleRegion regionHandler = GetComponent<WorldMapCameraVisibleRegion>();
            if(regionHandler != null)
            {
                // Seeds the current global position with the base before the region is computed,
                // so the region is centred there and not on a stale position.
                _worldMapSystem.CurrentGlobalPosition = _worldMapSystem.GetGlobalPosition(_worldMapSystem.PlayerBasePosition);
                regionHandler.UpdateVisibleRegion();
            }
            
            UpdateCoordinates(_worldMapSystem.PlayerBasePosition);
        }

        /// <summary>
        /// Jumps to the map coordinates, publishes them and starts an object request.
        /// </summary>
        private void UpdateCoordinates(WorldMapCoordinates coordinates)
        {
            transform.position = _worldMapSystem.GetGlobalPosition(coordinates);
            SetCurrentCoordinates();
            RequestWorldMapObjects();
        }

        protected override void Move(Vector3 translation)
        {
            base.Move(translation);
            // Publishes the new coordinates and sends the moved event after every translation.
            SetCurrentCoordinates();
        }

        protected override void UpdateCameraMove()
        {
            switch(MoveState)
            {
                case CameraMoveState.Following:
                    // A target that is gone or inactive ends following, and this frame does not
                    // move.
                    if(_followObject == null || !_followObject.Active)
                    {
                        StopFollowing();
                        break;
                    }

                    // Covers a quarter of the gap, plus FollowOffset each frame. Example: camera x
                    // 0 and target x 8 gives Lerp 2, so translation 2 + (-0.25) = 1.75.
                    Vector3 translation = Vector3.Lerp(transform.position, _followObject.FollowPosition, TRANSLATE_FACTOR) - transform.position + FollowOffset;
                    Move(translation);

                    break;
                default:
                    base.UpdateCameraMove();
                    break;
            }            
        }

        public void Follow(IWorldmapCameraFollowObject followObject)
        {
            _followObject = followObject;
            _moveState = CameraMoveState.Following;
        }

        public void StopFollowing()
        {
            _followObject = null;
            _moveState = CameraMoveState.Idle;
        }

        public void OnWorldMapCameraFollowEvent(WorldMapCameraFollowEvent eventData)
        {
            if(eventData.FollowObject != null)
            {
                Follow(eventData.FollowObject);
            }
            else
            {
                StopFollowing();
            }
        }
        
        public override void OnWorldInputScrollEndedEvent(WorldInputScrollEndedEvent eventData)
        {            
            RequestWorldMapObjects();
            base.OnWorldInputScrollEndedEvent(eventData);
        }

        protected override void OnScrollToPosition(WorldScrollToPositionEvent eventData)
        {
            // Zeroing y keeps the camera at its height and moves it only across the map plane.
            var translation = eventData.Position - transform.position;
            translation.y = 0;
            Move(translation);
        }

        private void RequestWorldMapObjects()
        {
            // Only one request coroutine runs at a time; calls made while it runs are absorbed.
            if(!_running)
            {
                _running = true;
                _previousPosition = transform.position;
                StartCoroutine(RequestWorldMapObjectsCoroutine());
            }
        }

        private bool ShouldUpdateWorldMap()
        {
            // The distance filter is compared with the squared distance. Example: a move of 0.8 on
            // x and 0.8 on z gives 1.28, which passes the filter of 1.
            return (Time.realtimeSinceStartup - _previousWorldMapUpdateTime >= WorldMapUpdateTimeFilter ||
                Vector3.SqrMagnitude(transform.position - _previousWorldMapUpdatePosition) >= WorldMapUpdateDistanceFilter);
        }

        private IEnumerator RequestWorldMapObjectsCoroutine()
        {
            // The filter is checked only when the flag is not already set, and its result is
            // stored.
            if(_shouldUpdateWorldMap || (_shouldUpdateWorldMap = ShouldUpdateWorldMap()))
            {
                while(_running)
                {
                    yield return new WaitForSeconds(0.1f);
                    // No movement across the last 0.1 s counts as settled; moving resets the
                    // baseline and keeps polling.
                    if(transform.position == _previousPosition)
                    {
                        _previousWorldMapUpdateTime = Time.realtimeSinceStartup;
                        _previousWorldMapUpdatePosition = transform.position;
                        _shouldUpdateWorldMap = false;

                        _worldMapSystem.WorldmapObjectsRequest(_worldMapSystem.CurrentCoordinates);
                        // Ends the loop and lets the next RequestWorldMapObjects start a new
                        // coroutine.
                        _running = false;
                    }
                    _previousPosition = transform.position;
                }
            }
            else
            {
                _running = false;
            }
        }

        private void OnChangeWorldMapPositionEvent(ChangeWorldMapPositionEvent eventData)
        {
            MoveState = CameraMoveState.Idle;
            UpdateCoordinates(eventData.WorldMapCoordiantes);
        }

        private void OnUpdatePlayerBasePositionEvent(Scripts.WorldMap.Events.UpdatePlayerBasePositionEvent eventData)
        {
            if(eventData.CenterCamera)
            {
                MoveState = CameraMoveState.Idle;
                UpdateCoordinates(eventData.NewPlayerBaseCoordinates);
            }
            else
            {
                SetCurrentCoordinates();            
                RequestWorldMapObjects();
            }
        }

        private void SetCurrentCoordinates()
        {
            // Map coordinates come from the x and z of the position, so height is ignored.
            _worldMapSystem.CurrentCoordinates = _worldMapSystem.GetCoordinatesFromGlobalPosition(transform.position.x, transform.position.z);
            _worldMapSystem.CurrentGlobalPosition = transform.position;

            EventsManager.SendEvent<WorldMapCameraMovedEvent>(null);
        }

        protected override void AddEventListeners()
        {
            base.AddEventListeners();

            EventsManager.AddListener<ChangeWorldMapPositionEvent>(OnChangeWorldMapPositionEvent);
            EventsManager.AddListener<Scripts.WorldMap.Events.UpdatePlayerBasePositionEvent>(OnUpdatePlayerBasePositionEvent);            
            EventsManager.AddListener<WorldMapCameraFollowEvent>(OnWorldMapCameraFollowEvent);

        }

        protected override void RemoveEventListeners()
        {
            base.RemoveEventListeners();

            EventsManager.RemoveListener<ChangeWorldMapPositionEvent>(OnChangeWorldMapPositionEvent);
            EventsManager.RemoveListener<Scripts.WorldMap.Events.UpdatePlayerBasePositionEvent>(OnUpdatePlayerBasePositionEvent);            
            EventsManager.RemoveListener<WorldMapCameraFollowEvent>(OnWorldMapCameraFollowEvent);
        }
    }
}
