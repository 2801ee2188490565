/*
 * Detects single-finger drags on the world and reports them as scroll start, update and end
 * events. Press positions arrive through WorldInputPointerDownEvent, which
 * WorldClickInputController sends only for presses not over UI. A drag starts once the finger has
 * moved past the threshold from that position, and its finger id is then tracked until it lifts or
 * a second finger lands. _pointerPreviousPosition is refreshed at the end of every Update, so each
 * event carries this frame's and last frame's positions.
 */
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World
{
    public class WorldScrollInputController : WorldInputController
    {
        [SerializeField]
        private float _dragStartDistanceTreshold = 0.07f;

        /// <summary>
        /// -1 while idle, which matches any finger; set to the dragging finger's id while a scroll
        /// runs.
        /// </summary>
        private int _scrollingId = -1;
        private bool _scrolling;
        private Vector3 _pointerPreviousPosition;
        private Vector3 _pointerDownPosition;
        private bool _preventScrollStart;

        WorldInputScrollStartedEvent _worldInputScrollStartedEventData = new WorldInputScrollStartedEvent();
        WorldInputScrollUpdatedEvent _worldInputScrollUpdatedEventData = new WorldInputScrollUpdatedEvent();
        WorldInputScrollEndedEvent _worldInputScrollEndedEventData = new WorldInputScrollEndedEvent();

        private bool GetDragStartDistanceIsValid(Vector3 pointerPosition)
        {
            return (pointerPosition - _pointerDownPosition).magnitude > _dragStartDistanceTreshold * Screen.dpi;
        }

        private void Update()
        {
            bool heldDownResult = InputUtility.PointerHeldDown(_scrollingId);
            Vector3 pointerPosition = InputUtility.PointerPosition(_scrollingId);
            bool up = InputUtility.PointerUp(_scrollingId);
            bool down = InputUtility.PointerDownOnEventSystemObject();
            // Read every frame; a finger over UI keeps a scroll from starting but does not end one
            // already running.
            _preventScrollStart = InputUtility.PointerOverEventSystemObject();

            if (heldDownResult
                && !down
                && GetDragStartDistanceIsValid(pointerPosition)
                && !_scrolling
                && !_preventScrollStart
                && !MultiplePointers)
            {
                OnScrollStart(pointerPosition);
            }
            else if (_scrolling && (up || MultiplePointers))
            {
                OnScrollEnd(pointerPosition);
            }
            else if (_scrolling)
            {
                OnScrollUpdate(pointerPosition);
            }

            _pointerPreviousPosition = pointerPosition;
        }

        private bool MultiplePointers
        {
            get { return Input.touchCount > 1; }
        }

        private void OnScrollStart(Vector3 pointerPosition)
        {
            // MultiplePointers is false here, so touch 0 is the only touch and its id is the
            // dragging finger's.
            _scrollingId = Input.GetTouch(0).fingerId;
            _scrolling = true;
            EventsManager.SendEvent(_worldInputScrollStartedEventData.Set(pointerPosition));
        }

        private void OnScrollUpdate(Vector3 pointerPosition)
        {
            if (pointerPosition != _pointerPreviousPosition)
            {
                EventsManager.SendEvent(_worldInputScrollUpdatedEventData.Set(pointerPosition, _pointerPreviousPosition));
            }
        }

        private void OnScrollEnd(Vector3 pointerPosition)
        {
            _scrollingId = -1;
            _scrolling = false;
            EventsManager.SendEvent(_worldInputScrollEndedEventData.Set(pointerPosition, _pointerPreviousPosition));
        }

        public void OnWorldInputPointerDownEvent(WorldInputPointerDownEvent eventData)
        {
            // This is the only source of the drag origin; without a new pointer-down event,
            // distance is measured from the last one received, or from the zero vector.
            _pointerDownPosition = eventData.PointerPosition;
        }

        protected override void AddEventListeners()
        {
            base.AddEventListeners();
            EventsManager.AddListener<WorldInputPointerDownEvent>(OnWorldInputPointerDownEvent);
        }

        protected override void RemoveEventListeners()
        {
            base.RemoveEventListeners();
            EventsManager.RemoveListener<WorldInputPointerDownEvent>(OnWorldInputPointerDownEvent);
        }
    }
}
