/*
 * Pans a camera rig across the ground from world-input drags and keeps it inside a rectangle,
 * possibly rotated, whose size follows the zoom level of a CameraZoom on the same object. Drags
 * queue a move vector that UpdateCameraMove spends at a capped speed, the end of a drag becomes a
 * decaying glide, and a scroll-to event eases the rig toward a target. MoveState picks which of
 * these runs each frame, and every Move re-clamps the position. Game-state changes enable or
 * disable the component, which adds or removes its frame update and input listeners.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;

using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Cameras
{
    public class CameraMove : MonoBehaviour
    {
        /// <summary>
        /// Each string equals the name of a serialized field below, so code holding it can refer to
        /// that field by name.
        /// </summary>
        public const string RECT_ANGLE_FIELD_NAME = "LimitAngle";

        public const string ZOOMED_IN_BOUNDS_FIELD_NAME = "ZoomedInBounds";

        public const string ZOOMED_OUT_BOUNDS_FIELD_NAME = "ZoomedOutBounds";

        /// <summary>
        /// Dragged spends _moveVector, Released spends _impulseVector and Following eases toward
        /// _targetPosition; Idle and Locked do nothing per frame.
        /// </summary>
        protected enum CameraMoveState
        {
            Idle,
            Dragged,
            Released,
            Following,
            Locked
        }
        protected virtual CameraMoveState MoveState { get; set; }
            
        private const float MINIMUM_DRAG_RELEASE_MAGNITUDE = 0.001f;

        private CameraZoom _cameraZoom;

        private const int DPI_REFERENCE = 96;

        /// <summary>
        /// Game states in which the component stays enabled; an empty list disables it on every
        /// state change.
        /// </summary>
        [SerializeField] private System.Collections.Generic.List<GameStateEnum> _cameraGameStates = new System.Collections.Generic.List<GameStateEnum>();

        [SerializeField]
        protected Camera MyCamera;

        [Header("Scrolling")]
        [SerializeField] protected float MaxSpeed = 250.0f;
        [SerializeField] private float _moveFactorMultiplier = 0.15f;
        /// <summary>
        /// Per-second rate: Released keeps 1 - Friction * deltaTime of the glide each frame, and
        /// Following covers that fraction of the remaining gap.
        /// </summary>
        [SerializeField, Tooltip("How fast the impulse fades")] protected float Friction = 10.0f;
        [SerializeField, Tooltip("How far the impulse goes")] protected float FrictionDrag = 100.0f;

        /// <summary>
        /// Both rects are in the frame rotated by LimitAngle, with rect x along world x and rect y
        /// along world z at angle 0; ApplyLimits uses ZoomedInBounds at zoom 0 and ZoomedOutBounds
        /// at zoom 1.
        /// </summary>
        [Header("Camera bounds")]
        [SerializeField, Tooltip("Applies the max limit when zoomed in")]
        [FormerlySerializedAs("MaxLimitRect")] protected Rect ZoomedInBounds = new Rect(0, 0, 100, 100);
        [SerializeField, Tooltip("Applies the min limit zoom when zoomed out")]
        [FormerlySerializedAs("MinLimitRect")] protected Rect ZoomedOutBounds = new Rect(0, 0, 100, 100);
        [SerializeField, FormerlySerializedAs("_shouldApplyBounds")] protected bool ShouldApplyBounds = true;
        /// <summary>
        /// Only Awake and OnValidate turn this into _limitRotationAngles, so a change at runtime
        /// takes effect only after CalculateLimitAngles runs.
        /// </summary>
        [SerializeField] protected float LimitAngle = 0.0f;

        private Vector3 _lastMoveVector = Vector3.zero;
        /// <summary>
        /// Drag distance queued by AddCameraMovement but not yet applied; a pointer down clears it.
        /// </summary>
        private Vector3 _moveVector = Vector3.zero;
        private Vector3 _impulseVector = Vector3.zero;
        private readonly Vector3[] _moveFactor = { Vector2.zero, Vector2.zero };

        private Vector2 _limitRotationAngles = Vector2.zero;

        private static Plane _plane = new Plane(Vector3.up, Vector3.zero);
        private Vector3 _targetPosition = Vector3.zero;

        protected virtual void Awake()
        {
            CalculateLimitAngles();
            
            var gameStateTrackingSystem = Systems.Get<GameStateTrackingSystem>();
            if (gameStateTrackingSystem)
            {
                UpdateFromGameState(gameStateTrackingSystem.GetCurrentGameState());
            }
            
            _cameraZoom = GetComponent<CameraZoom>();
            if (_cameraZoom)
            {
                // CameraZoom keeps one listener, so this replaces any earlier one; each zoom
                // update then re-clamps the position to the new zoom's bounds.
                _cameraZoom.AddOnZoomUpdatedListener(RestrictBoundLimits);
            }
            // Added here, not in AddEventListeners, so OnDisable keeps it and a later state change
            // can enable the component again.
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        protected virtual void OnEnable()
        {
            AddEventListeners();
        }

        protected virtual void OnDisable()
        {
            RemoveEventListeners();
        }
        
        protected virtual void OnDestroy()
        {
            if (_cameraZoom)
            {
                // Null clears the single listener slot so this destroyed component is not called
                // back.
                _cameraZoom.AddOnZoomUpdatedListener(null);
            }

            this.Listeners().RemoveAll();
        }
        
        protected virtual void OnValidate()
        {
            CalculateLimitAngles();
        }

        protected virtual void AddEventListeners()
        {
            UpdatesManager.AddUpdate(UpdateCameraMove, this);
            this.Listeners().
                Add<WorldInputPointerDownEvent>(OnWorldInputPointerDownEvent).
                Add<WorldInputScrollUpdatedEvent>(OnWorldInputScrollUpdatedEvent).
                Add<WorldInputScrollEndedEvent>(OnWorldInputScrollEndedEvent).
                Add<WorldScrollToPositionEvent>(OnScrollToPosition).
                Add<LockCameraEvent>(OnLockCameraEvent);
        }

        protected virtual void RemoveEventListeners()
        {
            UpdatesManager.RemoveUpdate(UpdateCameraMove);
            this.Listeners().
                Remove<WorldInputPointerDownEvent>(OnWorldInputPointerDownEvent).
                Remove<WorldInputScrollUpdatedEvent>(OnWorldInputScrollUpdatedEvent).
                Remove<WorldInputScrollEndedEvent>(OnWorldInputScrollEndedEvent).
                Remove<WorldScrollToPositionEvent>(OnScrollToPosition).
                Remove<LockCameraEvent>(OnLockCameraEvent);
        }

        protected virtual void OnLockCameraEvent(LockCameraEvent eventData)
        {
            // Unlocking sets Idle, not the state held before the lock, so an interrupted drag,
            // glide or follow does not resume.
            MoveState = eventData.LockCamera ? CameraMoveState.Locked : CameraMoveState.Idle;
        }

        protected virtual void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            UpdateFromGameState(eventData.ActiveGameState);
        }

        private void UpdateFromGameState(GameStateEnum gameState)
        {
            var shouldMove = false;
            for (var i = 0; i < _cameraGameStates.Count; i++)
            {
                if (gameState == _cameraGameStates[i])
                {
                    shouldMove = true;
                }
            }

            enabled = shouldMove;
        }

        protected virtual void UpdateCameraMove()
        {

            switch (MoveState)
            {
                case CameraMoveState.Dragged:
                {
                    if (_moveVector != Vector3.zero)
                    {
                        // Caps the step at MaxSpeed * deltaTime: MaxSpeed 250 at deltaTime 0.02
                        // gives 5, so a pending length of 12 is spent as 5, 5, then 2.
                        var delta = Time.deltaTime * MaxSpeed;
                        var normalized = _moveVector.normalized;

                        delta = delta < _moveVector.magnitude ? delta : _moveVector.magnitude;

                        _moveVector -= normalized * delta;

                        Move(normalized * delta);
                    }
                    else
                    {
                        MoveState = CameraMoveState.Idle;
                    }
                    break;
                }
                case CameraMoveState.Released:
                {
                    if (_impulseVector.magnitude > MINIMUM_DRAG_RELEASE_MAGNITUDE)
                    {
                        // Lerp clamps t to 1, so Friction 10 at deltaTime 0.02 keeps 80% each
                        // frame, and Friction * deltaTime of 1 or more zeroes the glide at once.
                        _impulseVector = Vector3.Lerp(_impulseVector, Vector3.zero, Friction * Time.deltaTime);
                        Move(_impulseVector);
                    }
                    else
                    {
                        MoveState = CameraMoveState.Idle;
                    }
                    break;
                }
                case CameraMoveState.Following:
                {
                    var delta = _targetPosition - transform.position;
                    if (Vector3.SqrMagnitude(delta) <= 0.01f)
                    {
                        MoveState = CameraMoveState.Idle;
                    }
                    else
                    {
                        // Covers Friction * deltaTime of the gap each frame, so 0.2 of a 10-unit
                        // gap moves 2 units and the rig slows near the target.
                        Move(delta * Friction * Time.deltaTime);
                    }
                    break;
                }
            }
        }

        protected virtual void Move(Vector3 distance)
        {
            transform.Translate(distance, Space.World);
            RestrictBoundLimits();
        }

        public void ClearBounds()
        {
            ShouldApplyBounds = false;
        }

        public void SetBounds(Rect bounds)
        {
            SetBounds(bounds, bounds);
        }

        public void SetBounds(Rect zoomedInBounds, Rect zoomedOutBounds)
        {
            ShouldApplyBounds = true;
            ZoomedInBounds = zoomedInBounds;
            ZoomedOutBounds = zoomedOutBounds;
        }
        private void RestrictBoundLimits()
        {
            transform.position = ApplyLimits(transform.position);
        }

        private Vector3 ApplyLimits(Vector3 position)
        {
            if (!ShouldApplyBounds)
            {
                return position;
            }

            // Rotates world x and z into the bounds frame; at LimitAngle 0 the sine is 0 and the
            // cosine 1, so this is just (x, z).
            var rotatedPosition = new Vector2(position.x * _limitRotationAngles.y + position.z * _limitRotationAngles.x,
                position.z * _limitRotationAngles.y - position.x * _limitRotationAngles.x);
            
            var bounds = ZoomedOutBounds;
            if (_cameraZoom)
            {
                var zoom = _cameraZoom.GetCurrentZoomLevel();
                // Blends each component by zoom: ZoomedInBounds (0, 0, 100, 100), ZoomedOutBounds
                // (20, 20, 60, 60) and zoom 0.5 give (10, 10, 80, 80).
                bounds = new Rect(
                    ZoomedInBounds.x + (ZoomedOutBounds.x - ZoomedInBounds.x) * zoom,
                    ZoomedInBounds.y + (ZoomedOutBounds.y - ZoomedInBounds.y) * zoom,
                    ZoomedInBounds.width + (ZoomedOutBounds.width - ZoomedInBounds.width) * zoom,
                    ZoomedInBounds.height + (ZoomedOutBounds.height - ZoomedInBounds.height) * zoom);
            }

            rotatedPosition.x = Mathf.Clamp(rotatedPosition.x, bounds.xMin, bounds.xMax);
            rotatedPosition.y = Mathf.Clamp(rotatedPosition.y, bounds.yMin, bounds.yMax);

            // The inverse rotation returns to world x and z; position.y passes through unchanged.
            position.x = rotatedPosition.x * _limitRotationAngles.y - rotatedPosition.y * _limitRotationAngles.x;
            position.z = rotatedPosition.y * _limitRotationAngles.y + rotatedPosition.x * _limitRotationAngles.x;

            return position;
        }

        private void CalculateLimitAngles()
        {
            // Converting from angles to radians.
            _limitRotationAngles.x = Mathf.Sin(-LimitAngle * Mathf.Deg2Rad);
            _limitRotationAngles.y = Mathf.Cos(-LimitAngle * Mathf.Deg2Rad);
        }

        /// <summary>
        /// A new touch clears any queued drag; Dragged with nothing queued settles to Idle next
        /// frame, so a glide or follow stops.
        /// </summary>
        public void OnWorldInputPointerDownEvent(WorldInputPointerDownEvent eventData)
        {
            if (MoveState == CameraMoveState.Locked) return; 

            MoveState = CameraMoveState.Dragged;
            _moveVector = Vector3.zero;
            _lastMoveVector = Vector3.zero;
        }

        public void OnWorldInputScrollUpdatedEvent(WorldInputScrollUpdatedEvent eventData)
        {
            if (MoveState == CameraMoveState.Locked) return; 

            var dragVector = eventData.PointerPosition - eventData.PointerPreviousPosition;

            // Kept so the final scroll event can size the release glide from the last two deltas.
            _lastMoveVector = AddCameraMovement(dragVector);
            MoveState = CameraMoveState.Dragged;
            
        }
        
        public virtual void OnWorldInputScrollEndedEvent(WorldInputScrollEndedEvent eventData)
        {
            if (MoveState == CameraMoveState.Locked) return; 

            var dragVector = eventData.PointerPosition - eventData.PointerPreviousPosition;

            // Released does not spend _moveVector, so this final delta and any unspent drag only
            // shape the glide until the next pointer down clears them.
            var tempMoveVector = AddCameraMovement(dragVector);
            MoveState = CameraMoveState.Released;

            var dragMagnitude = (_lastMoveVector + tempMoveVector).magnitude;

            // Direction comes from the final delta, length from the last two: MaxSpeed 250,
            // FrictionDrag 100 and a combined length of 2 start the glide at 5 units per frame; a
            // zero final delta gives no glide.
            _impulseVector = tempMoveVector.normalized * MaxSpeed * (dragMagnitude / FrictionDrag);
        }

        protected virtual void OnScrollToPosition(WorldScrollToPositionEvent eventData)
        {
            _targetPosition = eventData.Position;
            // Kept at the rig's current height so that Following never changes the rig's height.
            _targetPosition.y = transform.position.y;
            MoveState = CameraMoveState.Following;
        }

        private Vector3 AddCameraMovement(Vector3 pointerVector)
        {
            // Normalises pointer motion to a 96 dpi screen, so a drag covers the same map distance
            // on every display. A Screen.dpi of 0 leaves the motion unscaled.
            if (Screen.dpi > 0.0f)
            {
                pointerVector /= Screen.dpi / DPI_REFERENCE;
            }

            // Screen x maps to (-m, 0, m) and screen y to (-m, 0, -m) for multiplier m: 10 pixels
            // right at 96 dpi with m 0.15 gives (-1.5, 0, 1.5).
            var translationVector = pointerVector.x * new Vector3(-_moveFactorMultiplier, 0.0f, _moveFactorMultiplier) +
                                    pointerVector.y * new Vector3(-_moveFactorMultiplier, 0.0f, -_moveFactorMultiplier);
            _moveVector += translationVector;

            return translationVector;
        }
    }
}
