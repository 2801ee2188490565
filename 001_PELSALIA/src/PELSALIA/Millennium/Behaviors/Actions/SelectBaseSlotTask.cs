/*
 * Provides the shared send-and-wait flow for tasks that ask the city view to focus a slot. OnStart
 * clears three flags and subscribes to the focused and focus-failed events. The first OnUpdate
 * asks the subclass for a FocusCitySlotEvent and sends it, and later updates return Running until
 * a listener sets a flag. Either reply unsubscribes both listeners, so only the first reply
 * counts. The lifecycle methods are sealed, so subclasses only build the request and react to
 * success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    public abstract class SelectBaseSlotTask : Action
    {
        #region Inspector variables
        
        public SharedTransform OutputTransformToHighlight;
        
        #endregion

        #region Private variables

        /// <summary>
        /// Set once the request has gone out, so the request is sent only once per run.
        /// </summary>
        private bool _hasEventBeenSent;
        /// <summary>
        /// Written by the focused-event listener and read by OnUpdate.
        /// </summary>
        private bool _hasEventSucceeded;
        /// <summary>
        /// Written by the failure listener or by a null request, and read by OnUpdate.
        /// </summary>
        private bool _hasEventFailed;
        
        #endregion
        
        #region Parent's methods
        
        public sealed override void OnStart()
        {
            _hasEventBeenSent = false;
            _hasEventFailed = false;
            _hasEventSucceeded = false;
            AddListeners();
        }

        public sealed override TaskStatus OnUpdate()
        {
            if(!_hasEventBeenSent)
            {
                SendFocusEvent();
            }
            // Checked after sending, so if a listener is called during SendEvent, the same update
            // already returns the result.
            if (_hasEventSucceeded)
            {
                return TaskStatus.Success;
            }

            return _hasEventFailed ? TaskStatus.Failure : TaskStatus.Running;
        }

        /// <summary>
        /// A null request from the subclass ends the run with Failure and unsubscribes, because no
        /// reply will come.
        /// </summary>
        private void SendFocusEvent()
        {
            FocusCitySlotEvent focusEvent = GetFocusCitySlotEvent();
            if (focusEvent == null)
            {
                RemoveListeners();
                _hasEventFailed = true;
                return;
            }
            
            EventsManager.SendEvent(focusEvent);
            _hasEventBeenSent = true;
        }
        
        /// <summary>
        /// Unsubscribes when the tree ends while a reply is still pending.
        /// </summary>
        public sealed override void OnBehaviorComplete()
        {
            RemoveListeners();
        }
        
        private void OnCitySlotFocusedEventReceived(CitySlotFocusedEvent eventData)
        {
            // The subclass hook runs first, then the transform is published and success is
            // recorded.
            OnCitySlotFocusedEvent(eventData);
            OutputTransformToHighlight.SetValue(eventData.BaseSlotViewTransform);
            _hasEventSucceeded = true;
            RemoveListeners();
        }

        private void OnCitySlotFocusFailedEventReceived(CitySlotFocusFailedEvent eventData)
        {
            _hasEventFailed = true;
            RemoveListeners();
        }
        
        private void AddListeners()
        {
            EventsManager.AddListener<CitySlotFocusedEvent>(OnCitySlotFocusedEventReceived);
            EventsManager.AddListener<CitySlotFocusFailedEvent>(OnCitySlotFocusFailedEventReceived);
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<CitySlotFocusedEvent>(OnCitySlotFocusedEventReceived);
            EventsManager.RemoveListener<CitySlotFocusFailedEvent>(OnCitySlotFocusFailedEventReceived);
        }
        
        #endregion
        
        #region Abstract methods

        /// <summary>
        /// Return null to fail the task without sending anything.
        /// </summary>
        protected abstract FocusCitySlotEvent GetFocusCitySlotEvent();

        protected abstract void OnCitySlotFocusedEvent(CitySlotFocusedEvent eventData);
        
        #endregion
    }
}
