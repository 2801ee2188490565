/*
 * Runs a base-teleport request as an ordered chain of checks. Each check can pass, block with an
 * error dialog, warn with an OK/Cancel dialog, or open its own dialog and resume the chain later
 * through a callback. TeleportTo stores the target and resets the step index, and Validate runs
 * the current step and advances on success. Because of that, the chain runs on its own until a
 * step waits for the player. Dialog buttons call back into ValidateNext or TeleportEnd. Once every
 * step passes, the expert teleport consumable is activated at the target, after it has been bought
 * if needed and the server inventory update has arrived. Unstable-terrain timers arrive by event
 * and are cached here for the checks and for other views.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium;
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class TeleportManager : MonoBehaviour
    {
        /// <summary>
        /// Consumable id shown in the use/buy slider dialog and sent in the purchase request when
        /// the player has no teleport.
        /// </summary>
        [SerializeField]
        private WodIdAsset _teleportConsumable;

        /// <summary>
        /// Id of the game constant read by RandomTeleportTimeInit.
        /// </summary>
        [SerializeField]
        private WodIdAsset _maximumTimeOnUnstableTerrainSeconds;

        /// <summary>
        /// Id of the game constant that scales RandomTeleportTimeInit into StabilizeTimeInit.
        /// </summary>
        [SerializeField]
        private WodIdAsset _unstableTerrainRepairTimeCoef;

        [SerializeField]
        private AssetReference _teleportConfirmationDialog;

        [SerializeField]
        private AssetReference _consumableSliderDialog;

        /// <summary>
        /// Dialog data paired with the step results in SetValidateSteps: errors for Fail steps, and
        /// _inboundMarchesWarning for the Warning step.
        /// </summary>
        [SerializeField]
        private GenericDialogData _invalidDestinationError;

        [SerializeField]
        private GenericDialogData _ongoingMarchesError;

        [SerializeField]
        private GenericDialogData _regionsMustMatchError;

        [SerializeField]
        private GenericDialogData _unstableTerrainStabilizerError;

        [SerializeField]
        private GenericDialogData _inboundMarchesWarning;

        /// <summary>
        /// Used directly by ValidateUnstableTerrain, which builds its own dialog so it can pass in
        /// the remaining wait time.
        /// </summary>
        [SerializeField]
        private GenericDialogData _unstableTerrainWarning;

        [SerializeField]
        private GenericDialogData _foreignRegionWarning;

        [SerializeField]
        private LocalizationKey _okKey;

        [SerializeField]
        private LocalizationKey _cancelKey;

        private WorldMapSystem _worldMapSystem;
        private ConsumablesSystem _consumablesSystem;
        private List<ValidateStep> _validateSteps;
        private MillenniumStatsSystem _statsSystem;
        /// <summary>
        /// Index into _validateSteps of the step now running, which is reset to 0 when a request
        /// starts or ends.
        /// </summary>
        private int _step;
        /// <summary>
        /// A null value means no teleport is in progress, and Validate ends the request when it
        /// finds null.
        /// </summary>
        private WorldMapCoordinates _teleportCoordinates;
        /// <summary>
        /// Keeps the inventory listener from being added twice if a purchase is confirmed again
        /// before the server replies.
        /// </summary>
        private bool _waitingServerInventoryUpdate;
        /// <summary>
        /// Tile types accepted as a teleport destination.
        /// </summary>
        private HashSet<WorldMapObjectType> _teleportable;

        /// <summary>
        /// Computed on each read from the stats metadata, so it needs _statsSystem, which is set in
        /// Awake.
        /// </summary>
        public double RandomTeleportTimeInit => GameConstantValue(_maximumTimeOnUnstableTerrainSeconds.Id);

        /// <summary>
        /// An absolute timestamp taken from UnstableTerrainTimersUpdatedEvent and compared against
        /// TimestampUtil.CurrentTime.
        /// </summary>
        public double RandomTeleportTime { get; private set; }

        /// <summary>
        /// The product of two game constants, for example 3600 seconds times a coefficient of 0.5
        /// gives 1800.
        /// </summary>
        public double StabilizeTimeInit => RandomTeleportTimeInit * GameConstantValue(_unstableTerrainRepairTimeCoef.Id);

        public double StabilizeTime { get; private set; }

        public TeleportManager()
        {
            _teleportable = new HashSet<WorldMapObjectType>
            {
                WorldMapObjectType.FreeTile,
                WorldMapObjectType.UnstableTerrain
            };
        }

        private void Awake()
        {
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            // Registers this instance with the world map system.
            _worldMapSystem.SetHelper(this);

            this.Listeners().Add<UnstableTerrainTimersUpdatedEvent>(OnUnstableTerrainTimersUpdatedEvent);

            // Built in Awake so each step holds the serialized dialog data.
            SetValidateSteps();
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private double GameConstantValue(int id)
        {
            return _statsSystem.StatsMetadata.GetGameConstantValueStat(id).Value;
        }

        /// <summary>
        /// Order matters: the blocking checks come first, then the inbound-march warning, then the
        /// unstable-terrain confirmation, and the consumable dialog comes last. The last two
        /// entries have no DialogData, which does no harm because their functions return only
        /// Success or None and so never reach the dialog branch in Validate.
        /// </summary>
        private void SetValidateSteps()
        {
            _validateSteps = new List<ValidateStep>
            {
                new ValidateStep
                {
                    Func = ValidateDestination,
                    DialogData = _invalidDestinationError
                },
                new ValidateStep
                {
                    Func = ValidateOngoingPlayerMarches,
                    DialogData = _ongoingMarchesError
                },
                new ValidateStep
                {
                    Func = ValidateRegion,
                    DialogData = _regionsMustMatchError
                },
                new ValidateStep
                {
                    Func = ValidateUnstableTerrainStabilizer,
                    DialogData = _unstableTerrainStabilizerError
                },
                new ValidateStep
                {
                    Func = ValidateInboundMarches,
                    DialogData = _inboundMarchesWarning
                },
                new ValidateStep
                {
                    Func = ValidateUnstableTerrain
                },
                new ValidateStep
                {
                    Func = ValidateHasTeleport
                }
            };
        }

        public bool CanTeleportTo(WorldMapObjectType worldMapObjectType)
        {
            return _teleportable.Contains(worldMapObjectType);
        }

        /// <summary>
        /// A new call while a request is pending overwrites the target and restarts from the first
        /// step.
        /// </summary>
        public void TeleportTo(WorldMapCoordinates worldMapCoordinates)
        {
            _teleportCoordinates = worldMapCoordinates;
            _step = 0;
            Validate();
        }

        /// <summary>
        /// Runs once every step has passed. It activates the expert teleport at the stored
        /// coordinates and then clears the request state.
        /// </summary>
        private void TeleportSuccess()
        {
            _consumablesSystem
                .GetHandler<ConsumableTeleportHandler>()
                .ActivateFromMap(TeleportType.ExpertTeleport, _teleportCoordinates);
            TeleportEnd();
        }

        private void TeleportEnd()
        {
            _step = 0;
            _teleportCoordinates = null;
        }

        /// <summary>
        /// Shared by successful steps and by the OK or confirm callbacks of dialogs, so a dialog
        /// resumes the chain at the following step.
        /// </summary>
        private void ValidateNext()
        {
            _step++;
            Validate();
        }

        private void Validate()
        {
            // If TeleportEnd already cleared the request and a late callback calls ValidateNext,
            // the chain stops here and does not run a step against null coordinates.
            if (_teleportCoordinates == null)
            {
                TeleportEnd();
                return;
            }

            // When _step reaches the count of 7 steps, every check has passed.
            if (_step < _validateSteps.Count)
            {
                ValidateStep validateStep = _validateSteps[_step];
                ValidateResult validateResult = validateStep.Func.Invoke();
                // Success recurses straight into the next step. None means the step opened its own
                // dialog and will resume or end the chain through its callbacks. Fail and Warning
                // show the step's generic dialog.
                switch (validateResult)
                {
                    case ValidateResult.Success:
                        ValidateNext();
                        break;
                    case ValidateResult.None:
                        break;
                    default:
                        GenericDialogParameters genericDialogParameters = new GenericDialogParameters(validateStep.DialogData);
                        switch (validateResult)
                        {
                            // For Fail, a single OK button in the second slot ends the request.
                            case ValidateResult.Fail:
                                genericDialogParameters.SetButtonTexts(null, _okKey, null);
                                genericDialogParameters.SetButtonActions(
                                    null,
                                    TeleportEnd);
                                break;
                            // For Warning, OK continues with the next step and Cancel ends the
                            // request.
                            case ValidateResult.Warning:
                                genericDialogParameters.SetButtonTexts(_okKey, _cancelKey, null);
                                genericDialogParameters.SetButtonActions(
                                    ValidateNext,
                                    TeleportEnd);
                                break;
                        }

                        EventsManager.SendEvent(new OpenGenericDialog(genericDialogParameters));
                        break;
                }

                return;
            }

            TeleportSuccess();
        }

        private ValidateResult ValidateDestination()
        {
            return CanTeleportTo(_worldMapSystem.GetTileTypeAt(_teleportCoordinates)) ? ValidateResult.Success : ValidateResult.Fail;
        }
        
        private ValidateResult ValidateOngoingPlayerMarches()
        {
            MarchSystem marchSystem = Systems.Get<MarchSystem>();
            // Any player march that is travelling, has an aggressive type, or is a
            // StonehearthInvasion blocks the teleport, and Find returns null when none match.
            bool hasAggressiveMarches = marchSystem.GetPlayerMarches().Find(temp => temp.Status == MarchStatus.Travelling 
                                                                                    || marchSystem.IsMarchAggressive(temp.MarchData.Type) 
                                                                                    || temp.MarchData.Type == MarchType.StonehearthInvasion) != null;
            
            return hasAggressiveMarches ? ValidateResult.Fail : ValidateResult.Success;
        }

        private ValidateResult ValidateRegion()
        {
            // The destination must lie in the same region as the player's base.
            return _teleportCoordinates.RegionId == _worldMapSystem.PlayerBasePosition.RegionId ? ValidateResult.Success : ValidateResult.Fail;
        }

        private ValidateResult ValidateUnstableTerrainStabilizer()
        {
            bool unstableTerrain = _worldMapSystem.GetTileTypeAt(_teleportCoordinates) == WorldMapObjectType.UnstableTerrain;
            // Passes when the tile is not unstable terrain or when the stabilize timestamp has
            // been reached. For example, with StabilizeTime 1000 and a current time of 990, the
            // difference is -10, so the step fails.
            return !unstableTerrain || TimestampUtil.CurrentTime - StabilizeTime >= 0d ? ValidateResult.Success : ValidateResult.Fail;
        }

        private ValidateResult ValidateInboundMarches()
        {
            return Systems.Get<MarchSystem>().HasInboundMarches() ? ValidateResult.Warning : ValidateResult.Success;
        }

        private ValidateResult ValidateUnstableTerrain()
        {
            // For unstable terrain, this step opens its own warning that shows the wait time and
            // returns None. OK then resumes through ValidateNext.
            if (_worldMapSystem.GetTileTypeAt(_teleportCoordinates) == WorldMapObjectType.UnstableTerrain)
            {
                // While the random-teleport timer is running, the dialog shows the time left, for
                // example 5000 - 4700 = 300 seconds. Otherwise it shows the full initial duration.
                double waitTimeInit = RandomTeleportTime > TimestampUtil.CurrentTime
                    ? RandomTeleportTime - TimestampUtil.CurrentTime
                    : RandomTeleportTimeInit;
                GenericDialogParameters genericDialogParameters = new GenericDialogParameters(_unstableTerrainWarning);
                genericDialogParameters.SetButtonTexts(_okKey, _cancelKey, null);
                genericDialogParameters.SetButtonActions(
                    ValidateNext,
                    TeleportEnd);
                genericDialogParameters.SetMessageArgs(waitTimeInit.ToTimeString());
                EventsManager.SendEvent(new OpenGenericDialog(genericDialogParameters));
                return ValidateResult.None;
            }

            return ValidateResult.Success;
        }

        private ValidateResult ValidateForeignRegion()
        {
            return _teleportCoordinates.RegionId == _worldMapSystem.PlayerBasePosition.RegionId ? ValidateResult.Success : ValidateResult.Warning;
        }

        /// <summary>
        /// The last step. hasTeleport is captured when the dialog opens, so the dialog offers Use
        /// or Buy and the confirm callback takes the matching path. The step also shows a single
        /// teleport indicator at the target.
        /// </summary>
        private ValidateResult ValidateHasTeleport()
        {
            bool hasTeleport = GetExpertTeleportCount() > 0;
            EventsManager.SendEvent(new OpenDialog().Set(
                _consumableSliderDialog.AssetName,
                new ConsumableUseDialogParameters().Set(
                    _ => OnTeleportConfirm(hasTeleport),
                    hasTeleport ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.Buy,
                    _teleportConsumable.Id,
                    Systems.Get<ConsumablesSystem>().PlayerStoreId
                ).SetNegativeAction(OnTeleportCancel)));
            Systems.Get<WorldMapSystem>().EffectsManager.ShowEffectUnique(WorldMapEffectType.TeleportIndicator, _teleportCoordinates);
            return ValidateResult.None;
        }

        private int GetExpertTeleportCount()
        {
            // Looks up the expert-teleport consumable definition and counts how many of it the
            // inventory holds.
            ConsumableWod expertTeleport = _consumablesSystem
                .GetHandler<ConsumableTeleportHandler>()
                .GetConsumableByTeleportType(TeleportType.ExpertTeleport);
            return Systems.Get<InventorySystem>().GetConsumableCountById(expertTeleport.Id);
        }

        /// <summary>
        /// With a consumable, ValidateNext moves _step past the last step, so Validate calls
        /// TeleportSuccess. Without one, it requests the purchase of one unit and waits for the
        /// server inventory update before going on.
        /// </summary>
        private void OnTeleportConfirm(bool hasConsumable)
        {
            if (hasConsumable)
            {
                ValidateNext();
            }
            else
            {
                EventsManager.SendEvent(new PurchaseConsumablesEvent()
                    .Set(_teleportConsumable.Id, 1, _consumablesSystem.PlayerStoreId));
                WaitServerInventoryUpdate();
            }
        }

        /// <summary>
        /// Cancelling the consumable dialog hides the indicator shown by ValidateHasTeleport.
        /// </summary>
        private void OnTeleportCancel()
        {
            Systems.Get<WorldMapSystem>().EffectsManager.HideEffect(WorldMapEffectType.TeleportIndicator);
        }

        private void WaitServerInventoryUpdate()
        {
            if (!_waitingServerInventoryUpdate)
            {
                this.Listeners().Add<ServerInventoryUpdatedEvent>(OnServerInventoryUpdate);
                _waitingServerInventoryUpdate = true;
            }
        }

        /// <summary>
        /// A one-shot handler that removes itself. If the purchase left at least one teleport, the
        /// chain completes. Otherwise the request ends.
        /// </summary>
        private void OnServerInventoryUpdate(ServerInventoryUpdatedEvent eventData)
        {
            this.Listeners().Remove<ServerInventoryUpdatedEvent>(OnServerInventoryUpdate);
            _waitingServerInventoryUpdate = false;
            if (GetExpertTeleportCount() > 0)
            {
                ValidateNext();
                return;
            }
            TeleportEnd();
        }

        /// <summary>
        /// Caches both absolute timestamps for the checks above and for
        /// UnstableTerrainTeleportHelper.
        /// </summary>
        private void OnUnstableTerrainTimersUpdatedEvent(UnstableTerrainTimersUpdatedEvent eventData)
        {
            StabilizeTime = eventData.StabilizeTime;
            RandomTeleportTime = eventData.RandomTeleportTime;
        }

        /// <summary>
        /// Pairs a check with the dialog data shown when the check returns Fail or Warning.
        /// </summary>
        private class ValidateStep
        {
            public Func<ValidateResult> Func;
            public GenericDialogData DialogData;
        }

        /// <summary>
        /// Success advances, Fail blocks, Warning asks for confirmation, and None means the step
        /// handles its own continuation.
        /// </summary>
        public enum ValidateResult
        {
            Success,
            Fail,
            Warning,
            None
        }
    }
}
