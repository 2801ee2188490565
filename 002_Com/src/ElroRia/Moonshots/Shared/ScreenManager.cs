/*
 * Keeps a stack of open screens that is driven entirely by events. Open and close events arrive
 * through the listeners registered in Awake, and a requested screen loads asynchronously through
 * AssetProvider. OnScreenLoaded then makes it the active screen and pushes the previous one to the
 * front of InactiveScreens. Closing disposes a screen and reactivates the most recent inactive
 * one, or sends LastScreenClosed when none is left. Opens are dropped while a load is pending, and
 * repeats of the active screen are filtered by the open id stored per screen in _openIds. Disposal
 * hides and deactivates a screen at once but calls Dispose two frames later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ScreenManager : MonoBehaviour
    {
        /// <summary>
        /// The screen currently shown. It is null before the first load, and between closing one
        /// screen and loading or restoring the next.
        /// </summary>
        protected IScreenWidget ActiveScreen;
        /// <summary>
        /// Screens covered by a newer one, most recent at index 0, which is the one CloseScreen()
        /// restores first.
        /// </summary>
        protected List<IScreenWidget> InactiveScreens = new List<IScreenWidget>();

        /// <summary>
        /// Promise of the load in flight. It starts resolved so the first open request is not
        /// rejected; while it is pending, open requests are ignored rather than queued.
        /// </summary>
        private IPromise _openingScreen = Promise.Resolved();
        private WidgetLoadingTransition _widetLoadingTransition;

        /// <summary>
        /// Open id of the latest accepted request, copied into _openIds for the screen once its
        /// load completes.
        /// </summary>
        private int _lastOpenId = -1;
        // The open id each screen was opened with, for when an earlier screen is active again.
        private readonly Dictionary<IScreenWidget, int> _openIds = new Dictionary<IScreenWidget, int>();

        #region methods

        /// <summary>
        /// Listeners are added here and removed in OnDestroy, so events are handled for this
        /// component's whole lifetime.
        /// </summary>
        private void Awake()
        {
            AddEventListeners();
        }

        /// <summary>
        /// Loads the requested screen unless a load is already pending or the request repeats the
        /// active screen; in both of those cases the event is dropped.
        /// </summary>
        private void OpenScreen(OpenScreen eventData)
        {
            if (_openingScreen.State == PromiseState.Pending)
                return;

            if (SameOpenRequestAsPrevious(eventData))
                return;

            _lastOpenId = eventData.OpenId;
            LoadScreen(eventData.WidgetId, eventData.Parameters);
        }

        /// <summary>
        /// Same guards as OpenScreen, then every screen is closed before the new one loads. The new
        /// screen therefore finds ActiveScreen null, so FirstScreenOpened follows the
        /// LastScreenClosed that is sent if any screen was open.
        /// </summary>
        private void OnCloseAllAndOpenScreen(CloseAllAndOpenScreen eventData)
        {
            if (_openingScreen.State == PromiseState.Pending)
                return;

            if (SameOpenRequestAsPrevious(eventData))
                return;

            _lastOpenId = eventData.OpenId;
            Promise.Sequence(
                CloseAllScreens,
                () => {
                    return LoadScreen(eventData.WidgetId, eventData.Parameters);
                }
            );

        }

        /// <summary>
        /// Loads the screen into the overlay.
        /// </summary>
        /// <param name="widgetId">The screen id.</param>
        /// <param name="parameters">The parameters to put into the screen.</param>
        private IPromise LoadScreen(string widgetId, ScreenParameters parameters)
        {
            // The widget is created under this manager's transform. Storing the chained promise
            // makes the pending check in the open handlers block further opens until
            // OnScreenLoaded has run.
            _openingScreen = AssetProvider
                .GetWidget(widgetId, parameters, transform)
                .Then(OnScreenLoaded);

            return _openingScreen;
        }

        /// <summary>
        /// True when the active screen already has this id and either no open id was given or the
        /// id matches the one it was opened with.
        /// </summary>
        private bool SameOpenRequestAsPrevious(OpenScreen eventData)
        {
            // Example: the active screen "Shop" was opened with id 3. A Shop request with OpenId
            // -1 or 3 is treated as a repeat, while one with OpenId 5 loads a new Shop instance on
            // top.
            return ActiveScreen != null && eventData.WidgetId == ActiveScreen.WidgetId &&
                (eventData.OpenId == -1 || eventData.OpenId == _openIds[ActiveScreen]);
        }

        /// <summary>
        /// Called when the screen was loaded and instantiated.
        /// </summary>
        /// <param name="widget">The screens widget.</param>
        protected virtual void OnScreenLoaded(Widget widget)
        {
            // The loaded widget must implement IScreenWidget, or the cast throws.
            var screen = (IScreenWidget)widget;

            if (ActiveScreen == null)
            {
                var firstScreenOpened = new FirstScreenOpened();
                firstScreenOpened.Set(widget.Id);
                EventsManager.SendEvent(firstScreenOpened);
            }
            else
            {
                ActiveScreen.Deactivate();
                // The covered screen is deactivated, not disposed, and is the first one restored
                // when this new screen closes.
                InactiveScreens.Insert(0, ActiveScreen);
            }

            ActiveScreen = screen;
            // Recorded so SameOpenRequestAsPrevious can compare ids again later, including after
            // this screen is restored from InactiveScreens.
            _openIds[screen] = _lastOpenId;

            // Listeners receive this event before Activate runs on the new screen.
            EventsManager.SendEvent(new BeforeScreenActivateEvent().Set(widget));

            ActiveScreen.Activate();
        }

        /// <summary>
        /// Closes the active screen and activates the previous one.
        /// </summary>
        private void CloseActiveScreen(CloseActiveScreen eventData)
        {
            // Disposes the active screen if there is one, then restores the most recent inactive
            // one. With no active screen this still activates the front inactive screen, or sends
            // LastScreenClosed if there is none.
            if (ActiveScreen != null)
            {
                EventsManager.SendEvent(new BeforeScreenClosed().Set(ActiveScreen));

                DisposeScreen(ActiveScreen);

                ActiveScreen = null;
            }

            CloseScreen();
        }

        /// <summary>
        /// Closes the screen.
        /// </summary>
        private void CloseScreen()
        {
            // Moves index 0 of InactiveScreens back to active. Callers clear ActiveScreen first,
            // so the screen being replaced is not pushed onto the list.
            if (InactiveScreens.Count > 0)
            {
                ActiveScreen = InactiveScreens[0];
                InactiveScreens.RemoveAt(0);

                ActiveScreen.Activate();
            }
            else
            {
                EventsManager.SendEvent<LastScreenClosed>(null);
            }
        }

        /// <summary>
        /// Called when the screen events close.
        /// </summary>
        /// <param name="eventData">The event data.</param>
        private void CloseScreen(CloseScreen eventData)
        {
            CloseScreen(eventData.ScreenId);
        }

        /// <summary>
        /// Closes the screen.
        /// </summary>
        /// <param name="screenId">The screens id.</param>
        private void CloseScreen(string screenId)
        {
            // Closing the active screen by id behaves like CloseActiveScreen and restores the
            // previous screen.
            if (ActiveScreen != null && ActiveScreen.WidgetId == screenId)
            {
                EventsManager.SendEvent(new BeforeScreenClosed().Set(ActiveScreen));

                DisposeScreen(ActiveScreen);

                ActiveScreen = null;

                CloseScreen();
            }
            else
            {
                // Otherwise only the first inactive screen with that id is disposed and removed.
                // The active screen is left untouched, and an unknown id does nothing.
                var inactiveScreen = InactiveScreens.Find((screen) => screen.WidgetId == screenId);

                if (inactiveScreen != null)
                {
                    EventsManager.SendEvent(new BeforeScreenClosed().Set(inactiveScreen));

                    DisposeScreen(inactiveScreen);

                    InactiveScreens.Remove(inactiveScreen);
                }
            }
        }

        private void CloseScreens(CloseScreens eventData)
        {
            // Ids are closed in list order, each against the state the previous one left. Example:
            // with A active and B at the front of InactiveScreens, closing [A, B] first restores
            // B, then closes the now-active B and restores the next inactive screen.
            for (var i = 0; i < eventData.ScreenIds.Count; i++)
            {
                var screenId = eventData.ScreenIds[i];
                CloseScreen(screenId);
            }
        }

        /// <summary>
        /// Called when the event Close All Screen is raised.
        /// </summary>
        /// <param name="eventData">The event data.</param>
        private void CloseAllScreens(CloseAllScreens eventData)
        {
            CloseAllScreens();
        }

        private void OnCloseAllScreensWithoutTransition(CloseAllScreensWithoutTransition evenData)
        {
            CloseAllScreens();
        }

        /// <summary>
        /// Closes all the active screens.
        /// </summary>
        private IPromise CloseAllScreens()
        {
            // Captured before anything is cleared, so LastScreenClosed is sent only when at least
            // one screen existed.
            var anyActiveScreen = ActiveScreen != null || InactiveScreens.Count > 0;

            if (ActiveScreen != null)
            {
                EventsManager.SendEvent(new BeforeScreenClosed().Set(ActiveScreen));

                DisposeScreen(ActiveScreen);

                ActiveScreen = null;
            }

            // BeforeScreenClosed goes out for the active screen first, then for the inactive
            // screens from most to least recent.
            InactiveScreens.ForEach((IScreenWidget inactiveScreen) =>
            {
                EventsManager.SendEvent(new BeforeScreenClosed().Set(inactiveScreen));
                DisposeScreen(inactiveScreen);
            });

            InactiveScreens.Clear();

            if (anyActiveScreen)
            {
                EventsManager.SendEvent<LastScreenClosed>(null);
            }

            // Returns a resolved promise so this method can be the first step of Promise.Sequence
            // in OnCloseAllAndOpenScreen.
            return Promise.Resolved();
        }

        /// <summary>
        /// Disposes the screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        private void DisposeScreen(IScreenWidget screen)
        {
            // Widgets are hidden and deactivated at once. A screen that is not a Widget gets no
            // Deactivate call here before its delayed Dispose.
            var widget = screen as Widget;
            if (widget != null)
            {
                widget.Visible = false;
                screen.Deactivate();
            }

            StartCoroutine(DisposeAfterDelay(screen));
        }

        private IEnumerator DisposeAfterDelay(IScreenWidget screen)
        {
            // Waits two frames before removing the open id and calling Dispose. The coroutine runs
            // on this component, so Unity stops it if this GameObject is destroyed first.
            yield return null;
            yield return null;
            _openIds.Remove(screen);
            screen.Dispose();
        }
        #endregion

        #region callbacks

        /// <summary>
        /// Called when [destroy].
        /// </summary>
        private void OnDestroy()
        {
            RemoveEventListeners();
        }
        #endregion

        /// <summary>
        /// Checks only the active screen; an inactive screen with the same id gives false.
        /// </summary>
        public bool IsScreenActive(string screenId)
        {
            if (ActiveScreen != null && ActiveScreen.WidgetId == screenId)
            {
                return true;
            }
            return false;
        }

        #region event handling

        /// <summary>
        /// Adds the events listeners.
        /// </summary>
        protected virtual void AddEventListeners()
        {
            // Maps seven event types to the handlers above. Both close-all events end in the same
            // parameterless CloseAllScreens.
            this
                .Listeners()
                .Add<OpenScreen>(OpenScreen)
                .Add<CloseAllAndOpenScreen>(OnCloseAllAndOpenScreen)
                .Add<CloseActiveScreen>(CloseActiveScreen)
                .Add<CloseAllScreens>(CloseAllScreens)
                .Add<CloseAllScreensWithoutTransition>(OnCloseAllScreensWithoutTransition)
                .Add<CloseScreen>(CloseScreen)
                .Add<CloseScreens>(CloseScreens);
        }

        /// <summary>
        /// Removes all event listeners.
        /// </summary>
        protected virtual void RemoveEventListeners()
        {
            this.Listeners().RemoveAll();
        }
        #endregion
    }
}
