/*
 * Per-player row in the world map debugger list that tints its Image background as tasks run for
 * that player. It listens for start and end events from the saved-credential foreach decorator,
 * and it acts only on events whose PlayerId matches its own. On start, the row shows the active
 * color and reports its local Y and height through the scroll callback. On end, it shows the
 * failure or success color. A disable-input event resets every row to white, whatever the player.
 * InitializeData supplies the id, callback and colors, and has to run before a matching start
 * event arrives, since the callback is invoked without a null check.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class WorldmapDebuggerUserStateComponent : MoonshotsMonoBehaviour
    {
        private Image _background;

        public Action<float, float> UpdateScrollPosition;

        public ColorReference ActiveColor { get; private set; }
        public ColorReference SuccessColor { get; private set; }
        public ColorReference FailColor { get; private set; }
        public long PlayerId { get; set; }

        private void Awake()
        {
            _background = GetComponent<Image>();

            // Listeners are registered on this component and all of them are removed in OnDestroy.
            this.Listeners()
                .Add<StartedChildInForeachSavedCredentialDecoratorEvent>(OnStartedChildInForeachSavedCredentialDecoratorEvent)
                .Add<DisableWorldmapDebuggerUserInputEvent>(OnDisableWorldmapDebuggerUserInputEvent)
                .Add<EndedChildInForeachSavedCredentialDecoratorEvent>(OnEndedChildInForeachSavedCredentialDecoratorEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnStartedChildInForeachSavedCredentialDecoratorEvent(StartedChildInForeachSavedCredentialDecoratorEvent decoratorEventData)
        {
            if (decoratorEventData.PlayerId == PlayerId)
            {
                // Yellow is used when no active color was supplied.
                _background.color = ActiveColor != null ? ActiveColor.Value : Color.yellow;

                RectTransform rt = (RectTransform) transform;
                // The callback gets the row's local Y position and height, which a caller can use
                // to scroll the row into view.
                UpdateScrollPosition(rt.localPosition.y, rt.sizeDelta.y);
            }
        }

        private void OnEndedChildInForeachSavedCredentialDecoratorEvent(EndedChildInForeachSavedCredentialDecoratorEvent decoratorEventData)
        {            
            if (decoratorEventData.PlayerId == PlayerId)
            {
                // The custom colors are used only when both are set; otherwise the row falls back
                // to red for Failure and green for any other status.
                if (FailColor != null && SuccessColor != null)
                {
                    _background.color = decoratorEventData.TaskStatus == BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure ? FailColor.Value : SuccessColor.Value;
                }
                else
                {
                    _background.color = decoratorEventData.TaskStatus == BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure ? Color.red : Color.green;
                }
            }
        }

        private void OnDisableWorldmapDebuggerUserInputEvent(DisableWorldmapDebuggerUserInputEvent eventData)
        {
            _background.color = Color.white;
        }

        private void SetColors(ColorReference active, ColorReference success, ColorReference failure)
        {
            ActiveColor = active;
            SuccessColor = success;
            FailColor = failure;
        }
        

        public void InitializeData(long playerId, Action<float, float> updateScrollRect, 
            ColorReference active, ColorReference success, ColorReference failure)
        {
            SetColors(active, success, failure);
            PlayerId = playerId;
            UpdateScrollPosition = updateScrollRect;
        }
    }
}
