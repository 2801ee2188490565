/*
 * Merges the open state of dialogs, screens and info boxes into two scene-level events. Each open
 * or close event updates one flag, and then AreAllWidgetsClose reports the result. It sends
 * AllWidgetsClosedEvent when none of the three is open, or FirstWidgetOpenedEvent when the latest
 * opening found the other two closed. A game-state change clears every flag. Listeners are added
 * in Awake and removed in OnDestroy, so the two lists must stay in step.
 */
using System.Collections;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class UiSceneVisibilityHelper : MoonshotsMonoBehaviour
    {
        private bool _isDialogOpen;
        private bool _isScreenOpen;
        private bool _isInfoBoxOpen;
        /// <summary>
        /// Set by each open handler to whether that widget is the only kind open; close handlers
        /// leave it as it was.
        /// </summary>
        private bool _firstWidgetOpened;

        private void Awake()
        {
            AddListeners();
        }

        /// <summary>
        /// Sends the current state once, a frame after the start, when the listeners' own starts
        /// have run: nothing is open yet.
        /// </summary>
        private IEnumerator Start()
        {
            yield return null;
            AreAllWidgetsClose();
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        private void AddListeners()
        {
            // Registered directly with EventsManager instead of through this.Listeners(), so each
            // type here needs a matching RemoveListener.
            EventsManager.AddListener<FirstDialogOpened>(OnFirstDialogOpened);
            EventsManager.AddListener<LastDialogClosed>(OnLastDialogClosed);
            EventsManager.AddListener<FirstScreenOpened>(OnFirstScreenOpened);
            EventsManager.AddListener<LastScreenClosed>(OnLastScreenClosed);
            EventsManager.AddListener<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent);
            EventsManager.AddListener<InfoBoxClosedEvent>(OnInfoBoxClosedEvent);
            EventsManager.AddListener<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent);
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<FirstDialogOpened>(OnFirstDialogOpened);
            EventsManager.RemoveListener<LastDialogClosed>(OnLastDialogClosed);
            EventsManager.RemoveListener<FirstScreenOpened>(OnFirstScreenOpened);
            EventsManager.RemoveListener<LastScreenClosed>(OnLastScreenClosed);
            EventsManager.RemoveListener<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent);
            EventsManager.RemoveListener<InfoBoxClosedEvent>(OnInfoBoxClosedEvent);
            EventsManager.RemoveListener<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent);
        }

        private void OnFirstDialogOpened(IGameEvent eventData)
        {
            _isDialogOpen = true;
            // Example: with a screen already open, a dialog opening leaves this false, so no
            // FirstWidgetOpenedEvent is sent for the dialog.
            _firstWidgetOpened = !_isInfoBoxOpen && !_isScreenOpen;
            AreAllWidgetsClose();
        }

        private void OnLastDialogClosed(IGameEvent eventData)
        {
            _isDialogOpen = false;
            AreAllWidgetsClose();
        }

        private void OnFirstScreenOpened(IGameEvent eventData)
        {
            _isScreenOpen = true;
            _firstWidgetOpened = !_isInfoBoxOpen && !_isDialogOpen;
            AreAllWidgetsClose();
        }

        private void OnLastScreenClosed(IGameEvent eventData)
        {
            _isScreenOpen = false;
            AreAllWidgetsClose();
        }

        private void OnInfoBoxSpawnEvent(IGameEvent eventData)
        {
            _isInfoBoxOpen = true;
            _firstWidgetOpened = !_isScreenOpen && !_isDialogOpen;
            AreAllWidgetsClose();
        }

        private void OnInfoBoxClosedEvent(IGameEvent eventData)
        {
            _isInfoBoxOpen = false;
            AreAllWidgetsClose();
        }

        private void OnGameStateActuallyChangedEvent(IGameEvent eventData)
        {
            // Treats every widget as closed after the state switch, so listeners get
            // AllWidgetsClosedEvent whatever was open before.
            _isDialogOpen = _isScreenOpen = _isInfoBoxOpen = _firstWidgetOpened = false;
            AreAllWidgetsClose();
        }

        private void AreAllWidgetsClose()
        {
            // AllWidgetsClosedEvent is sent on every call made with nothing open, including
            // repeated closes, and not only when the last widget closes.
            if (!_isInfoBoxOpen && !_isDialogOpen && !_isScreenOpen)
            {
                EventsManager.SendEvent<AllWidgetsClosedEvent>();
            }
            else if (_firstWidgetOpened)
            {
                // When something is open but the latest opening was not the first, nothing is
                // sent.
                EventsManager.SendEvent<FirstWidgetOpenedEvent>();
            }
        }
    }
}
