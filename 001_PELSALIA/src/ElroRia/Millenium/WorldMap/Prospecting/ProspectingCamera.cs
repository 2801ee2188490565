/*
 * Switches the world map cameras between a normal view and a prospecting view whenever the game
 * state enters or leaves PROSPECTING. In Awake the component parents itself under the object
 * tagged WorldmapCamera, collects every camera under it, subscribes to GameStateChangedEvent, and
 * applies the current state once if the tracking system is available. Entering prospecting limits
 * camera movement to a square around the player base and animates the field of view to Target,
 * then sends ScanVeinsEvent. Leaving clears the bounds and animates back to Initial, stopping the
 * opposite animation first.
 */
namespace ElroRia.Millenium.WorldMap.Prospecting
{
    using System.Collections;
    using UnityEngine;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.WorldMap.Events;
    using ElroRia.Millenium.Prospecting;
    using ElroRia.Moonshots.Shared;

    public class ProspectingCamera : MonoBehaviour
    {
        /// <summary>
        /// Field of view used outside prospecting; Target below is the field of view used while
        /// prospecting.
        /// </summary>
        public float Initial = 12.0f;
        public float Target = 30.0f;

        [SerializeField]
        private Camera _prospectingCamera;
        [SerializeField]
        private AnimationCurve _easing;
        [SerializeField]
        private float _duration = 1.0f;

        private Camera[] _worldmapCameras;
        private Coroutine _prospectingAnimation;
        private Coroutine _worldmapAnimation;
        private WorldMapCameraMove _worldMapCameraMove;

        private void Awake()
        {
            var cameraContainer = GameObject.FindGameObjectWithTag("WorldmapCamera");
            _worldMapCameraMove = cameraContainer.GetComponent<WorldMapCameraMove>();
            // Passing false keeps this object's local position, rotation and scale as they are,
            // now relative to the container.
            transform.SetParent(cameraContainer.transform, false);
            // This runs after the reparenting, so any active camera under this object is collected
            // too and gets its field of view driven by the animation.
            _worldmapCameras = cameraContainer.GetComponentsInChildren<Camera>();
            EventsManager.AddListener<GameStateChangedEvent>(OnChangeGameStateEvent);

            var trackingSystem = Systems.Get<GameStateTrackingSystem>();
            // Without the tracking system there is no initial update, and the cameras keep their
            // current field of view until the first state event arrives.
            if (trackingSystem)
            {
                UpdateCamera(trackingSystem.GetCurrentGameState());
            }
        }

        private void OnDestroy()
        {
            EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            UpdateCamera(eventData.ActiveGameState);
        }

        private void UpdateCamera(GameStateEnum gamestate)
        {
            if (gamestate == GameStateEnum.PROSPECTING)
            {
                if (_worldmapAnimation != null)
                {
                    StopCoroutine(_worldmapAnimation);
                }

                var bounds = new Vector2();
                var helper = Systems.Get<WorldMapSystem>();
                var basePosition = helper.GetGlobalPosition(helper.PlayerBasePosition);
                var radius = Systems.Get<ProspectingSystem>().GetScanDiameter();
                // Builds a square centred on the base in the world X/Z plane; for example, a base
                // at x=100, z=50 with a diameter of 20 gives a rect from (90, 40) with size 20x20.
                bounds.x = basePosition.x - (radius * 0.5f);
                bounds.y = basePosition.z - (radius * 0.5f);
                _worldMapCameraMove.SetBounds(new Rect(bounds, new Vector2() { x = radius, y = radius }));
                // Starts from the first world map camera's current field of view, so an
                // interrupted animation continues from where it stopped instead of jumping.
                _prospectingAnimation = StartCoroutine(StartAnimation(_worldmapCameras[0].fieldOfView, Target, RequestLastScan));
            }
            else
            {
                if (_prospectingAnimation != null)
                {
                    StopCoroutine(_prospectingAnimation);
                }

                _worldMapCameraMove.ClearBounds();
                _worldmapAnimation = StartCoroutine(StartAnimation(_worldmapCameras[0].fieldOfView, Initial));
            }
        }

        private void RequestLastScan()
        {
            EventsManager.SendEvent<ScanVeinsEvent>(null);
        }

        /// <summary>
        /// Blends between the two values using the easing curve sampled at elapsed/_duration; for
        /// example, from 12 to 30 with an eased value of 0.5 gives 12*0.5 + 30*0.5 = 21. If
        /// _duration is zero or negative, no field of view is written, but the callback still runs.
        /// </summary>
        private IEnumerator StartAnimation(float initialFov, float targetFov, System.Action onFinishAction = null)
        {
            var elapsedTime = 0.0f;

            while (elapsedTime < _duration)
            {
                var value = _easing.Evaluate(elapsedTime / _duration);
                var fov = initialFov * (1.0f - value) + targetFov * value;

                for (int i = 0, iSize = _worldmapCameras.Length; i < iSize; i++)
                {
                    var camera = _worldmapCameras[i];
                    camera.fieldOfView = fov;
                }

                _prospectingCamera.fieldOfView = fov;

                // The wait comes before adding deltaTime, so the first frame samples the curve at
                // time 0.
                yield return null;
                elapsedTime += Time.deltaTime;
            }

            // This line is reached only when the loop finishes; a coroutine halted by
            // StopCoroutine never gets here, so ScanVeinsEvent is sent only after a zoom-in that
            // was not interrupted.
            if (onFinishAction != null) onFinishAction();
        }
    }
}
