/*
 * Zooms the orthographic world-map camera on zoom input events, and moves this object so that the
 * world point under the zoom's screen position stays in place. A game-state listener stays
 * registered for the object's whole lifetime and keeps the component enabled only in WORLD_MAP.
 * Enabling and disabling add and remove the zoom listener and the per-frame resistance update.
 * Input can carry the size past the near and far limits by about the gap, and the update then
 * pushes it back.
 */
namespace ElroRia.Millenium.WorldMap
{
    using ElroRia.Millenium.Inputs.World.Events;
    using ElroRia.Moonshots.Shared;
    using PELSALIA.Millennium;
    using UnityEngine;

    /// <summary>
    /// Responsible for zooming according to player's input, including a zoom range limit
    /// </summary>
    public class WorldMapCameraZoom : MonoBehaviour
    {
        [SerializeField]
        private Camera WorldMapCamera;

        [SerializeField]
        private float _zoomSpeed = 16;

        [SerializeField]
        private float _nearestOrthoSize = 2;

        [SerializeField]
        private float _farthestOrthoSize = 6;

        [SerializeField]
        private float _zoomResistanceDistanceGap = 1;

        [SerializeField]
        private float _zoomResistanceStrength = 2;

        /// <summary>
        /// Screen point of the last zoom that was applied; the resistance update zooms around it,
        /// and it is (0,0) until the first zoom is applied.
        /// </summary>
        private Vector2 _lastZoomCoordinate;

        private void Awake()
        {
            EventsManager.AddListener<GameStateChangedEvent>(this.OnChangeGameStateEvent);
        }

        private void OnEnable()
        {
            this.AddEventListeners();
        }

        private void OnDisable()
        {
            this.RemoveEventListeners();
        }

        private void OnDestroy()
        {
            EventsManager.RemoveListener<GameStateChangedEvent>(this.OnChangeGameStateEvent);
            this.RemoveEventListeners();
        }

        private void AddEventListeners()
        {
            UpdatesSystem.AddUpdate(this.UpdateCameraZoom, this);
            EventsManager.AddListener<WorldInputZoomChangedEvent>(this.OnWorldInputZoomChangedEvent);
        }

        private void RemoveEventListeners()
        {
            UpdatesSystem.RemoveUpdate(this.UpdateCameraZoom);
            EventsManager.RemoveListener<WorldInputZoomChangedEvent>(this.OnWorldInputZoomChangedEvent);
        }

        protected void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            this.enabled = eventData.ActiveGameState == GameStateEnum.WORLD_MAP;
        }

        private void UpdateCameraZoom()
        {
            // With the defaults, near 2 and gap 1 give a threshold of 1, and far 6 gives 7. Past a
            // threshold, the size moves back by strength × deltaTime, which is 2/60 ≈ 0.033 per
            // frame at 60 fps. It is snapped to the limit only when one step crosses that limit.
            if (this.WorldMapCamera.orthographicSize < this._nearestOrthoSize - this._zoomResistanceDistanceGap)
            {
                this.ZoomOrthoCamera(this._lastZoomCoordinate, -this._zoomResistanceStrength * Time.deltaTime);

                if (this.WorldMapCamera.orthographicSize > this._nearestOrthoSize)
                {
                    this.SetOrthoCameraSize(this._lastZoomCoordinate, this._nearestOrthoSize);
                }
            }
            else if (this.WorldMapCamera.orthographicSize > this._farthestOrthoSize + this._zoomResistanceDistanceGap)
            {
                this.ZoomOrthoCamera(this._lastZoomCoordinate, this._zoomResistanceStrength * Time.deltaTime);

                if (this.WorldMapCamera.orthographicSize < this._farthestOrthoSize)
                {
                    this.SetOrthoCameraSize(this._lastZoomCoordinate, this._farthestOrthoSize);
                }
            }
        }

        private void OnWorldInputZoomChangedEvent(WorldInputZoomChangedEvent eventData)
        {
            // A positive delta zooms in: delta 1 with speed 16 at 60 fps gives 0.27, which is
            // subtracted from the orthographic size.
            float zoomAmount = eventData.ZoomDelta * this._zoomSpeed * Time.deltaTime;
            this.ZoomOrthoCamera(eventData.ZoomScreenCoordinateCenter, zoomAmount);
        }

        /// <summary>
        /// Sets the size, then clamps it to the near and far limits. The focus point is measured
        /// before and after the change, so the same offset correction as in ZoomOrthoCamera keeps
        /// it fixed on screen.
        /// </summary>
        private void SetOrthoCameraSize(Vector2 zoomFocusScreenCoordinate, float targetZoom)
        {
            Vector3 zoomFocusPosition = this.WorldMapCamera.ScreenToWorldPoint(zoomFocusScreenCoordinate);

            this.WorldMapCamera.orthographicSize = targetZoom;
            this.WorldMapCamera.orthographicSize = Mathf.Clamp(
                this.WorldMapCamera.orthographicSize, this._nearestOrthoSize, this._farthestOrthoSize);

            Vector3 newZoomFocusPosition = this.WorldMapCamera.ScreenToWorldPoint(zoomFocusScreenCoordinate);

            Vector3 positionOffset = newZoomFocusPosition - zoomFocusPosition;
            this.transform.position -= positionOffset;
        }

        private void ZoomOrthoCamera(Vector2 zoomFocusScreenCoordinate, float zoomAmount)
        {
            // Further zoom-in is refused once the size is at or below near minus gap, and zoom-out
            // is refused at or above far plus gap. A single step can still go past these
            // thresholds, and the update then pulls it back.
            if (zoomAmount > 0 &&
                this.WorldMapCamera.orthographicSize <= this._nearestOrthoSize - this._zoomResistanceDistanceGap)
            {
                return;
            }

            if (zoomAmount < 0 &&
                this.WorldMapCamera.orthographicSize >= this._farthestOrthoSize + this._zoomResistanceDistanceGap)
            {
                return;
            }

            this._lastZoomCoordinate = zoomFocusScreenCoordinate;

            Vector3 zoomFocusPosition = this.WorldMapCamera.ScreenToWorldPoint(zoomFocusScreenCoordinate);

            this.WorldMapCamera.orthographicSize -= zoomAmount;

            Vector3 newZoomFocusPosition = this.WorldMapCamera.ScreenToWorldPoint(zoomFocusScreenCoordinate);

            // Moving this transform by the focus point's drift keeps that world point under the
            // same screen position, as long as the camera moves with this transform.
            Vector3 positionOffset = newZoomFocusPosition - zoomFocusPosition;
            this.transform.position -= positionOffset;
        }
    }
}
