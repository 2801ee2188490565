/*
 * Moves ObjectToMove from its current position to a target over _totalTime seconds of real time,
 * in world or local coordinates depending on _local. SetTargetAndStart records the start point and
 * time and starts a per-frame handler created in Awake. Each update computes progress clamped to
 * 0–1 and stops the handler once it reaches 1. InstantMoveToTarget jumps straight to the target
 * without animating.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class WidgetAnimationComponent : MonoBehaviour
    {
        private UpdateHandler _animationHandler;

        private float _startTime;
        private Vector3 _startPosition;
        public Vector3 TargetPosition { get; private set; }

        public Transform ObjectToMove;

        [SerializeField]
        private float _totalTime;
        [SerializeField]
        private bool _linear;
        [SerializeField]
        private bool _local;

        public bool InProgress { get; private set; }

        private void Awake()
        {
            _animationHandler = this.CreateUpdateHandler(OnAnimationUpdate);
        }

        public void SetTargetAndStart(Vector3 target)
        {
            TargetPosition = target;
            _startPosition = new Vector3(ObjectPosition.x, ObjectPosition.y, ObjectPosition.z);
            // realtimeSinceStartup ignores Time.timeScale, so the move still advances while game
            // time is scaled or paused.
            _startTime = Time.realtimeSinceStartup;
            _animationHandler.StartUpdate();
            InProgress = true;
        }

        /// <summary>
        /// A running animation is not stopped. Its next update keeps interpolating from its
        /// original start toward this new target.
        /// </summary>
        public void InstantMoveToTarget(Vector3 target)
        {
            TargetPosition = target;
            ObjectPosition = TargetPosition;
        }

        public void OnAnimationUpdate()
        {
            float timeSinceStarted = Time.realtimeSinceStartup - _startTime;
            // Example: _totalTime 0.5 with 0.25 s elapsed gives 0.5. Anything past the duration
            // clamps to 1.
            float percentComplete = Mathf.Clamp01(timeSinceStarted / _totalTime);
            Vector3 newPosition = MakeNewPos(percentComplete);
            ObjectPosition = newPosition;

            // Because progress is clamped, the final frame writes the exact target before the
            // handler stops.
            if (percentComplete >= 1f)
            {
                _animationHandler.StopUpdate();
                InProgress = false;
            }
        }

        private Vector3 ObjectPosition
        {
            get
            {
                return _local ? ObjectToMove.transform.localPosition : ObjectToMove.transform.position;
            }
            set
            {
                if (_local)
                    ObjectToMove.transform.localPosition = value;
                else
                    ObjectToMove.transform.position = value;
            }

        }

        /// <summary>
        /// With _linear set, each axis uses Mathf.SmoothStep, which eases in and out; otherwise it
        /// uses straight-line interpolation. Example: x from 0 to 10 at 0.25 gives 2.5 straight and
        /// 1.5625 with SmoothStep.
        /// </summary>
        private Vector3 MakeNewPos(float percent)
        {
            float newX = 0, newY = 0, newZ = 0;

            if (_linear)
            {
                newX = Mathf.SmoothStep(_startPosition.x, TargetPosition.x, percent);
                newY = Mathf.SmoothStep(_startPosition.y, TargetPosition.y, percent);
                newZ = Mathf.SmoothStep(_startPosition.z, TargetPosition.z, percent);
            }
            else
            {
                newX = _startPosition.x + (TargetPosition.x - _startPosition.x) * percent;
                newY = _startPosition.y + (TargetPosition.y - _startPosition.y) * percent;
                newZ = _startPosition.z + (TargetPosition.z - _startPosition.z) * percent;
            }

            return new Vector3(newX, newY, newZ);
        }
    }
}
