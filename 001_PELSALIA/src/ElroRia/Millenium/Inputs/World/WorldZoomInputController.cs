/*
 * Turns two-finger pinches into WorldInputZoomChangedEvent. ZoomDelta compares the fingers'
 * previous and current spacing and stores their midpoint, and Update sends the delta and midpoint
 * whenever the delta differs from the previous frame's. LockCameraEvent sets a flag that blocks
 * zoom events while it is true.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World
{
    public class WorldZoomInputController : WorldInputController
    {
        [SerializeField]
        private float _zoomPinchSensibility = 1f;

        private float _previousZoomDelta;
        private Vector3 _zoomCenter;
        private bool _locked;

        WorldInputZoomChangedEvent _worldInputZoomChangedEventData = new WorldInputZoomChangedEvent();

        private float ZoomDelta
        {
            get
            {
                // Requires exactly two touches; only the first touch is tested against UI, since
                // PointerOverEventSystemObject gets no fingerId.
                if (Input.touchCount == 2 && !InputUtility.PointerOverEventSystemObject())
                {
                    Touch touch0 = Input.GetTouch(0);
                    Touch touch1 = Input.GetTouch(1);

                    Vector2 prevPosition0 = touch0.position - touch0.deltaPosition;
                    Vector2 prevPosition1 = touch1.position - touch1.deltaPosition;
                    float prevSpan = (prevPosition0 - prevPosition1).magnitude;
                    float span = (touch0.position - touch1.position).magnitude;
                    _zoomCenter = (touch0.position + touch1.position) / 2;

                    // Previous span minus current span: fingers closing from 200 to 180 pixels
                    // give +20 and spreading gives a negative value, scaled by the sensitivity.
                    float delta = prevSpan - span;
                    return delta * _zoomPinchSensibility;
                }

                return 0;
            }
        }

        private void OnLockCameraEvent(LockCameraEvent eventData)
        {
            _locked = eventData.LockCamera;
        }

        protected override void AddEventListeners()
        {
            base.AddEventListeners();
            this.Listeners().Add<LockCameraEvent>(OnLockCameraEvent);
        }

        protected override void RemoveEventListeners()
        {
            base.RemoveEventListeners();
            this.Listeners().Remove<LockCameraEvent>(OnLockCameraEvent);
        }

        private void Update()
        {
            if (!_locked && !InputUtility.PointerOverEventSystemObject())
            {
                // The getter runs three times here and gives the same value, since touch data
                // stays fixed within a frame. An unchanged delta sends nothing, and lifting a
                // finger after a pinch sends one event with delta 0.
                if (Math.Abs(ZoomDelta - _previousZoomDelta) > Mathf.Epsilon)
                {
                    EventsManager.SendEvent(_worldInputZoomChangedEventData.Set(ZoomDelta, _zoomCenter));
                }

                _previousZoomDelta = ZoomDelta;
            }
        }
    }
}
