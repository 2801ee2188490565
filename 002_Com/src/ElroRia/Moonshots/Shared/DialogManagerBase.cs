/*
 * Coordinates modal dialogs. Open events become requests on a last-in-first-out stack, which are
 * loaded one at a time through AssetProvider and shown in activeContainer. Only one dialog is
 * active at a time. Showing a new one parks the current one in the inactive container and list.
 * Closing the active one restores the most recently parked dialog, otherwise loads a pending
 * request. Only when neither is left does it send LastDialogClosed and re-enable world input and
 * multi-touch. Subclasses supply the world-input toggles.
 */
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public abstract class DialogManagerBase : MonoBehaviour
    {
        [SerializeField]
        private Transform activeContainer;
        [SerializeField]
        private Transform _inactiveContainer;
        [SerializeField]
        private Transform overlayContainer;
        /// <summary>
        /// True from the start of AssetProvider.GetWidget until its success or failure callback.
        /// While it is set, RefreshRequests does nothing, so requests pushed meanwhile wait on the
        /// stack.
        /// </summary>
        private bool isLoading = false;
        [SerializeField]
        protected AssetReference _genericDialog;
        private Widget _activeDialog = null;
        private List<Widget> _inactiveDialogs = new List<Widget>();
        /// <summary>
        /// A stack, so the newest request is served first. Example: while a load is running, A then
        /// B are pushed; B is popped before A.
        /// </summary>
        private Stack<Request> _requests = new Stack<Request>();

        protected abstract void OnDisableWorldInput();
        protected abstract void OnEnableWorldInput();

        private void Awake()
        {
            AddEventsListeners();
        }

        /// <summary>
        /// Pushes the request and immediately tries to start loading. If a load is already running,
        /// the request only waits.
        /// </summary>
        protected void RegisterRequest(string widgetId, object model = null, bool stackable = false)
        {
            var request = new Request(widgetId, model, stackable);
            _requests.Push(request);

            RefreshRequests();
        }

        [Serializable]
        public class Request
        {
            public string widgetId;
            public object model;
            public bool stackable;

            public Request(string widgetId, object model = null, bool stackable = false)
            {
                this.widgetId = widgetId;
                this.model = model;
                this.stackable = stackable;
            }

            public static int count = 0;
        }

        private void RefreshRequests()
        {
            if (!isLoading && _requests.Count > 0)
            {
                var request = _requests.Pop();

                // World input and multi-touch are switched off only when no dialog is active or
                // parked, that is, for the first dialog of a run.
                if (_inactiveDialogs.Count <= 0 && _activeDialog == null)
                {
                    OnDisableWorldInput();
                    Input.multiTouchEnabled = false;
                }

                isLoading = true;
                AssetProvider.GetWidget(request.widgetId, request.model)
                    .Then(OnDialogReady, OnDialogFailed);
            }
        }

        /// <summary>
        /// Clearing isLoading before RefreshVisibleDialogs lets it pull the next request when
        /// nothing is on screen. If nothing is left, it re-enables input. With a dialog active, the
        /// refresh does nothing.
        /// </summary>
        private void OnDialogFailed(Exception exception)
        {
            isLoading = false;
            RefreshVisibleDialogs();
        }

        /// <summary>
        /// Pending requests are not pulled here. They are picked up by the next RegisterRequest, or
        /// when RefreshVisibleDialogs finds no active or parked dialog.
        /// </summary>
        private void OnDialogReady(Widget dialog)
        {
            isLoading = false;
            ShowDialog(dialog);
        }

        /// <summary>
        /// Acts only with no active dialog. It first restores the last parked dialog, otherwise
        /// loads a pending request. While a load is running, that call is a no-op and OnDialogReady
        /// shows the result. Otherwise it ends the dialog run.
        /// </summary>
        private void RefreshVisibleDialogs()
        {
            if (_activeDialog == null)
            {
                if (_inactiveDialogs.Count > 0)
                {
                    var dialog = _inactiveDialogs[_inactiveDialogs.Count - 1];
                    _inactiveDialogs.RemoveAt(_inactiveDialogs.Count - 1);
                    ShowDialog(dialog);
                }
                else if (isLoading || _requests.Count > 0)
                {
                    RefreshRequests();
                }
                else
                {
                    EventsManager.SendEvent<LastDialogClosed>(null);
                    OnEnableWorldInput();
                    Input.multiTouchEnabled = true;
                }
            }
        }

        /// <summary>
        /// FirstDialogOpened is sent whenever _activeDialog is null, which includes restoring a
        /// parked dialog from RefreshVisibleDialogs.
        /// </summary>
        private void ShowDialog(Widget dialog)
        {

            if (_activeDialog != null)
            {
                _activeDialog.transform.SetParentAndResetScale(_inactiveContainer);
                _inactiveDialogs.Add(_activeDialog);
            }
            else
            {
                EventsManager.SendEvent<FirstDialogOpened>(null);
            }

            // The dialog must implement IOpen for the Open call that follows. That call hands it
            // the hide and close callbacks this manager relies on.
            _activeDialog = dialog;
            dialog.transform.SetParentAndResetScale(activeContainer);
            (dialog as IOpen).Open(OnDialogStartHide, OnDialogClose);
            // An overlay request with the overlay container is sent each time a dialog is shown,
            // including restores.
            EventsManager.SendEvent(new ShowOverlay().Set(overlayContainer));
        }

        /// <summary>
        /// Hides the overlay as soon as the active dialog starts hiding, before it is closed.
        /// </summary>
        private void OnDialogStartHide()
        {
            if (_activeDialog != null)
            {
                EventsManager.SendEvent<HideOverlay>(null);
            }
        }

        /// <summary>
        /// Null or non-Widget arguments are ignored. A parked dialog is removed from the list and
        /// disposed without touching the active one.
        /// </summary>
        private void OnDialogClose(IOpen dialogToClose)
        {
            Widget dialog = dialogToClose as Widget;
            if (dialog != null)
            {
                if (_activeDialog == dialog)
                {
                    OnActiveDialogClose();
                }
                else
                {
                    _inactiveDialogs.Remove(dialog);
                    dialog.Dispose();
                }
            }
        }

        /// <summary>
        /// _activeDialog must be cleared before the refresh, because RefreshVisibleDialogs acts
        /// only when it is null.
        /// </summary>
        private void OnActiveDialogClose()
        {
            _activeDialog.Dispose();
            _activeDialog = null;
            RefreshVisibleDialogs();
        }

        private void OnRequestDialog(OpenDialog eventData)
        {
            RegisterRequest(eventData.WidgetId, eventData.Model, eventData.Stackable);
        }

        private void OnOpenSneakyDialog(OpenSneakyDialog eventData)
        {
            RegisterRequest(eventData.WidgetId, eventData.Model, eventData.Stackable);
        }

        /// <summary>
        /// Always uses the serialized generic dialog asset and marks the request stackable,
        /// whatever the event says.
        /// </summary>
        private void OnOpenGenericDialog(OpenGenericDialog genericDialog)
        {
            RegisterRequest(_genericDialog.AssetName, genericDialog.Model, true);
        }

        /// <summary>
        /// Unlike CloseDialog, this does not dispose or restore anything here. It only asks the
        /// widget to close.
        /// </summary>
        private void CloseActiveDialog(CloseActiveDialog eventData)
        {
            if (_activeDialog != null)
            {
                _activeDialog.Close();
            }
        }

        /// <summary>
        /// A matching active dialog is disposed at once without Close being called on it.
        /// </summary>
        private void CloseDialog(CloseDialog eventData)
        {
            if (_activeDialog != null && _activeDialog.Id == eventData.WidgetId)
            {
                OnActiveDialogClose();
            }
            else
            {
                // Finds the most recently parked dialog with that Id. When none matches, FindLast
                // returns null, which OnDialogClose ignores.
                Widget inactiveDialog = _inactiveDialogs.FindLast(dialog => dialog.Id == eventData.WidgetId);
                OnDialogClose(inactiveDialog as IOpen);
            }
        }

        /// <summary>
        /// Parked dialogs are disposed newest first without Close. The active one is then asked to
        /// close; its event argument is not read.
        /// </summary>
        private void OnCloseAllDialogs(CloseAllDialogs eventData)
        {
            while (_inactiveDialogs.Count > 0)
            {
                var dialog = _inactiveDialogs[_inactiveDialogs.Count - 1];
                _inactiveDialogs.Remove(dialog);
                dialog.Dispose();
            }

            CloseActiveDialog(null);
        }

        private void OnDestroy()
        {
            RemoveEventsListeners();
        }

        /// <summary>
        /// Overrides that skip the base call lose these six subscriptions.
        /// </summary>
        protected virtual void AddEventsListeners()
        {
            this.Listeners().Add<OpenDialog>(OnRequestDialog)
                .Add<OpenSneakyDialog>(OnOpenSneakyDialog)
                .Add<OpenGenericDialog>(OnOpenGenericDialog)
                .Add<CloseDialog>(CloseDialog)
                .Add<CloseActiveDialog>(CloseActiveDialog)
                .Add<CloseAllDialogs>(OnCloseAllDialogs);
        }

        /// <summary>
        /// RemoveAll drops every listener registered through this.Listeners(), including ones added
        /// by subclasses.
        /// </summary>
        protected virtual void RemoveEventsListeners()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Checks only the active dialog, so a parked dialog with that Id yields false.
        /// </summary>
        public bool IsDialogActive(string dialogName)
        {
            return _activeDialog != null && _activeDialog.Id == dialogName;
        }
    }
}
