/*
 * Turns canvas input off and on through the token hooks of TokenToggle. A DisableCanvasInputsEvent
 * calls UseToken and an EnableCanvasInputsEvent calls ReleaseToken. OnFirstTokenUsed disables the
 * scene's EventSystems and announces CanvasInputsDisabledEvent. OnLastTokenReleased re-enables
 * them and announces CanvasInputsEnabledEvent. The event listeners are added in Start and removed
 * in OnDestroy.
 */
using ElroRia.Millenium.Inputs.Canvas.Events;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElroRia.Millenium.Inputs.Canvas
{
    public class CanvasInputsController : TokenToggle
    {
        void Start()
        {
            AddEventListeners();

            // Also stops the device screen from dimming while the app runs; nothing here restores
            // the previous timeout.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        protected override void OnLastTokenReleased()
        {
            SetEventSystemsEnable();

            EventsManager.SendEvent<CanvasInputsEnabledEvent>(null);
        }

        protected override void OnFirstTokenUsed()
        {
            SetEventSystemsEnable(false);

            EventsManager.SendEvent<CanvasInputsDisabledEvent>(null);
        }

        private static void SetEventSystemsEnable(bool enable = true)
        {
            // FindObjectsOfType skips inactive objects, so an EventSystem on an inactive
            // GameObject keeps whatever enabled state it had.
            var eventSystems = GameObject.FindObjectsOfType<EventSystem>();
            for (int i = 0; i < eventSystems.Length; ++i)
            {
                eventSystems[i].enabled = enable;
            }
        }

        private void OnEnableCanvasInputsEvent(EnableCanvasInputsEvent eventData)
        {
            ReleaseToken();
        }

        private void OnDisableCanvasInputsEvent(DisableCanvasInputsEvent eventData)
        {
            UseToken();
        }

        private void AddEventListeners()
        {
            EventsManager.AddListener<EnableCanvasInputsEvent>(OnEnableCanvasInputsEvent);
            EventsManager.AddListener<DisableCanvasInputsEvent>(OnDisableCanvasInputsEvent);
        }

        private void RemoveEventListeners()
        {
            EventsManager.RemoveListener<EnableCanvasInputsEvent>(OnEnableCanvasInputsEvent);
            EventsManager.RemoveListener<DisableCanvasInputsEvent>(OnDisableCanvasInputsEvent);
        }

        private void OnDestroy()
        {
            RemoveEventListeners();
        }
    }
}
