using PELSALIA.Millennium;
using ElroRia.Millenium.Hud.Widgets.HudHeader;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets
{
    /// <summary>
    /// Dialog coordinator that also opens error and lost-connection dialogs and toggles world input
    /// as dialogs open and close.
    /// </summary>
    public sealed class DialogManager : DialogManagerBase
    {
        [SerializeField]
        private LocalizationKey _okKey;

        [SerializeField]
        private LocalizationKey _connectionErrorTitleKey;

        [SerializeField]
        private LocalizationKey _connectionErrorDescKey;

        [SerializeField]
        private Affixes _affixes;

        private bool _worldInputDisabled;

        protected override void AddEventsListeners()
        {
            base.AddEventsListeners();
            this.Listeners()
                .Add<OpenErrorDialog>(OnOpenErrorDialog)
                .Add<ConnectionFailEvent>(OnConnectionFail);

            // Marks this manager ready once its listeners are in place, so readiness implies error
            // events are handled.
            Systems.Get<ReadySystem>().AddReady<DialogManager>(this);
        }

        protected override void RemoveEventsListeners()
        {
            base.RemoveEventsListeners();
            // The ready system may already be gone during shutdown, so it is checked before
            // deregistering.
            if (Systems.Get<ReadySystem>() != null)
            {
                Systems.Get<ReadySystem>().RemoveReady<DialogManager>(this);
            }
        }

        protected override void OnDisableWorldInput()
        {
            //Prevents repetitive calls for disable input if the dialog is already opened
            if (!_worldInputDisabled)
            {
                _worldInputDisabled = true;
                EventsManager.SendEvent<DisableWorldInputsEvent>();
            }
        }

        protected override void OnEnableWorldInput()
        {
            // Mirrors the disable guard, so enable is sent only after a matching disable, once.
            if (_worldInputDisabled)
            {
                _worldInputDisabled = false;
                EventsManager.SendEvent<EnableWorldInputsEvent>();
            }
        }

        private void OnOpenErrorDialog(OpenErrorDialog errorDialog)
        {
            // Title and message are built from the error code through the configured affixes.
            string dialogTitle = _affixes.Title.Format(errorDialog.Code);
            string dialogMsg = _affixes.Description.Format(errorDialog.Code);

            var param = new GenericDialogParameters(dialogTitle, dialogMsg);

            // Only the middle button gets the ok text.
            param.SetButtonTexts(null, _okKey, null);

            if (errorDialog.OnError != null)
            {
                // With an error callback, the first action does nothing and the second runs the
                // callback.
                param.SetButtonActions(() => { }, errorDialog.OnError);
            }

            if (errorDialog.Args.Length > 0)
            {
                param.SetMessageArgs(errorDialog.Args);
            }

            // Queued through the manager's request list rather than opened at once.
            RegisterRequest(_genericDialog.AssetName, param);
        }

        private void OnConnectionFail(ConnectionFailEvent eventData)
        {
            var parameters = new GenericDialogParameters(_connectionErrorTitleKey, _connectionErrorDescKey);
            parameters.
                SetButtonActions(() => EventsManager.SendEvent<ConnectionLostEvent>(), null) // currently need to assign event handler here instead in the event just be send since window has already been destroyed by the time a click event is received.
                .SetButtonTexts(_okKey, null, null);

            // Opened through an event instead of the request queue, once the HUD is up: a connect
            // that fails at the first scene's start comes before the dialogs and their texts load.
            Systems.Get<ReadySystem>().OnReady<HudLoader>(_ => EventsManager.SendEvent(new OpenGenericDialog(parameters)));
        }
    }
}
