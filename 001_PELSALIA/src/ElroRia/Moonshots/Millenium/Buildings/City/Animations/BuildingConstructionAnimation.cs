using System;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.City.Animations
{
    /// <summary>
    /// The construction site shown over a building slot. A state applied to it plays for its
    /// duration and then reports itself finished; the under-construction state loops until the
    /// next state is applied.
    /// </summary>
    public class BuildingConstructionAnimation : MonoBehaviour
    {
        [SerializeField] private float _startDuration = 1f;
        [SerializeField] private float _stopDuration = 1f;

        private float _finishTime = -1f;

        public ConstructionAnimationState State { get; private set; }

        public event Action<ConstructionAnimationState> StateFinished;

        public void ApplyState(ConstructionAnimationState state)
        {
            State = state;
            switch (state)
            {
                case ConstructionAnimationState.StartConstruction:
                case ConstructionAnimationState.StartUpgrade:
                    _finishTime = Time.time + _startDuration;
                    break;
                case ConstructionAnimationState.StopConstruction:
                    _finishTime = Time.time + _stopDuration;
                    break;
                default:
                    _finishTime = -1f;
                    break;
            }
        }

        public void RefreshPosition(Transform slot)
        {
            transform.position = slot.position;
        }

        private void Update()
        {
            if (_finishTime < 0f || Time.time < _finishTime)
            {
                return;
            }

            _finishTime = -1f;
            var finished = State;
            // A finished start goes on as the looping construction site.
            if (finished != ConstructionAnimationState.StopConstruction)
            {
                State = ConstructionAnimationState.IsUnderConstruction;
            }
            if (StateFinished != null)
            {
                StateFinished(finished);
            }
        }
    }
}
