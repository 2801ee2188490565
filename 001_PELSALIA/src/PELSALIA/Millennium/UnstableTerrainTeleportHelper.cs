/*
 * Shows a floating HUD progress button while either unstable-terrain timer is still running, and
 * opens a time-progress dialog when the button is pressed. A timer event with a future timestamp
 * starts a periodic update. Each tick reads the timers cached on the world map's TeleportManager
 * and prefers the degrading (random teleport) timer over the repairing (stabilize) one. It then
 * spawns, updates or disposes the button. The helper also shows a dialog when the base arrives
 * from a teleport and registers two cheat commands that send timer-changing events.
 */
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Base;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class UnstableTerrainTeleportHelper : MonoBehaviour
    {
        /// <summary>
        /// Passed to CreateUpdateHandler as the rate at which UpdateButton runs.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1f;

        [SerializeField]
        private AssetReference _timeProgressDialog;

        [SerializeField]
        private GenericDialogData _baseTeleported;

        [SerializeField]
        private TimeProgressDialogParameters _stabilizersDegrading;

        [SerializeField]
        private TimeProgressDialogParameters _stabilizersRepairing;

        [SerializeField]
        private ProgressButtonParameters _stabilizersDegradingButtonParameters;

        [SerializeField]
        private ProgressButtonParameters _stabilizersRepairingButtonParameters;

        /// <summary>
        /// The GUID that identifies the HUD widget across the spawn, update and dispose events.
        /// </summary>
        [SerializeField]
        private ScriptableGuid _buttonSlot;

        /// <summary>
        /// The parameter object sent on the last tick. It tells whether the same kind of button is
        /// still showing.
        /// </summary>
        private ProgressButtonParameters _previousButtonParameters;
        private WorldMapSystem _worldMapSystem;
        private UpdateHandler _updateHandler;
        private bool _buttonVisible;

        private void Awake()
        {
            AddCheats();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _updateHandler = this.CreateUpdateHandler(UpdateButton, UPDATE_FREQUENCY);
            // Pressing the button opens the dialog that matches the timer it shows.
            _stabilizersDegradingButtonParameters.Action = ShowStabilizersDegradingDialog;
            _stabilizersRepairingButtonParameters.Action = ShowStabilizersRepairingDialog;
            
            this.Listeners().Add<UnstableTerrainTimersUpdatedEvent>(OnUnstableTerrainTimersUpdatedEvent)
                .Add<UpdatePlayerBasePositionEvent>(OnUpdatePlayerBasePositionEvent);
        }

        private void OnDestroy()
        {
            _updateHandler.StopUpdate();
            this.Listeners().RemoveAll();
        }

        private void AddCheats()
        {
            CommandHandlers.RegisterCommandHandler<int>(CheatChangeBaseStabilizeTime, "ChangeBaseStabilizeTime");
            CommandHandlers.RegisterCommandHandler<int>(CheatChangeUnstableTerrainTeleportTime, "ChangeUnstableTerrainTeleportTime");
        }

        private static void CheatChangeBaseStabilizeTime(int secondsUntilStabilized)
        {
            EventsManager.SendEvent(new ChangeBaseStabilizeTimeCheatEvent().Set(secondsUntilStabilized));
        }

        private static void CheatChangeUnstableTerrainTeleportTime(int secondsUntilExecution)
        {
            EventsManager.SendEvent(new ExecuteDelayedRunnableCheatEvent().Set(
                Systems.Get<AccountSystem>().BaseId,
                UniqueTimeManagerClassType.TeleportRequest,
                secondsUntilExecution));
        }

        private void ShowStabilizersDegradingDialog()
        {
            // The serialized dialog parameters are changed in place on each open. For example,
            // with an initial time of 3600 and a timestamp 100 seconds ahead, the dialog gets a
            // total of 3600 and 100 remaining.
            _stabilizersDegrading.ProgressBarParameters.TotalTime = (float)_worldMapSystem.TeleportManager.RandomTeleportTimeInit;
            _stabilizersDegrading.ProgressBarParameters.RemainingTime = (float)(_worldMapSystem.TeleportManager.RandomTeleportTime - TimestampUtil.CurrentTime);
            EventsManager.SendEvent(new OpenDialog().Set(_timeProgressDialog.AssetName, _stabilizersDegrading));
        }

        private void ShowStabilizersRepairingDialog()
        {
            _stabilizersRepairing.ProgressBarParameters.TotalTime = (float)_worldMapSystem.TeleportManager.StabilizeTimeInit;
            _stabilizersRepairing.ProgressBarParameters.RemainingTime = (float)(_worldMapSystem.TeleportManager.StabilizeTime - TimestampUtil.CurrentTime);
            EventsManager.SendEvent(new OpenDialog().Set(_timeProgressDialog.AssetName, _stabilizersRepairing));
        }

        private void OnUpdatePlayerBasePositionEvent(UpdatePlayerBasePositionEvent eventData)
        {
            // The dialog is shown only for arrival, and events without teleport information are
            // ignored.
            if (eventData.TeleportInformation != null && eventData.TeleportInformation.TeleportStatus == TeleportStatus.TeleportArrived)
            {
                EventsManager.SendEvent(new OpenGenericDialog(new GenericDialogParameters(_baseTeleported)));
            }
        }

        private void OnUnstableTerrainTimersUpdatedEvent(UnstableTerrainTimersUpdatedEvent eventData)
        {
            // The update starts only when at least one timer lies in the future.
            if (eventData.StabilizeTime > TimestampUtil.CurrentTime || eventData.RandomTeleportTime > TimestampUtil.CurrentTime)
            {
                _updateHandler.StartUpdate(0);
            }
        }

        private void UpdateButton()
        {
            // Despite its name, this variable holds the current timestamp, read once so that every
            // comparison in this tick uses the same instant.
            double timeUntilStabilized = TimestampUtil.CurrentTime;
            // Both timers have expired, so the button is removed if it is showing. Clearing the
            // previous parameters makes the next appearance count as a new kind of button.
            if (_worldMapSystem.TeleportManager.StabilizeTime <= timeUntilStabilized && _worldMapSystem.TeleportManager.RandomTeleportTime <= timeUntilStabilized)
            {
                if (_buttonVisible)
                {
                    EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
                    _buttonVisible = false;
                    _previousButtonParameters = null;
                }
                return;
            }

            ProgressButtonParameters progressButtonParameters;
            // The degrading timer takes priority when both timers are running.
            if (_worldMapSystem.TeleportManager.RandomTeleportTime > timeUntilStabilized)
            {
                double degradingTime = _worldMapSystem.TeleportManager.RandomTeleportTime - timeUntilStabilized;
                progressButtonParameters = _stabilizersDegradingButtonParameters;
                // The progress is the fraction of time elapsed. For example, 900 seconds left of
                // 3600 gives 1 - 0.25 = 0.75.
                progressButtonParameters.Value = 1f - (float)(degradingTime / _worldMapSystem.TeleportManager.RandomTeleportTimeInit);
                progressButtonParameters.LocalizedText = ((double)degradingTime).ToTimeString();
            }
            else
            {
                double repairingTime = _worldMapSystem.TeleportManager.StabilizeTime - timeUntilStabilized;
                progressButtonParameters = _stabilizersRepairingButtonParameters;
                // For example, 600 seconds left of a StabilizeTimeInit of 1800 gives about 0.67.
                progressButtonParameters.Value = 1f - (float)(repairingTime / _worldMapSystem.TeleportManager.StabilizeTimeInit);
                progressButtonParameters.LocalizedText = ((double)repairingTime).ToTimeString();
            }
            
            if (_buttonVisible)
            {
                // Only the value and text are refreshed while the same kind persists. On a switch
                // from degrading to repairing, the full widget is refreshed.
                progressButtonParameters.UpdateOnlyValueAndText = progressButtonParameters == _previousButtonParameters;
                EventsManager.SendEvent(new UpdateHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, progressButtonParameters));
            }
            else
            {
                // The first active tick spawns the widget, and later ticks update it.
                EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, progressButtonParameters));
            }
            _buttonVisible = true;
            _previousButtonParameters = progressButtonParameters;
        }
    }
}
