/*
 * Bridges the march system and the UI for marches on the world map. It classifies marches as own,
 * ally, enemy or outlander, reads march and rally capacities from player stats, totals the units
 * in marches and rallies, and interpolates synergy boosts from unit-count thresholds. It also
 * opens the rally, speed-up and recall screens and turns the player's choices into events. It
 * resends a march that failed on an active peace shield. Start must run first: it resolves the
 * shared systems every other method uses and registers this component with the march system.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Scripts.MarchSpeedUp;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Scene component; its methods read the system references cached in Start, so they must not be
    /// called before Start has run.
    /// </summary>
    public class MarchHelper : MonoBehaviour
    {

        #region Inspector

        /// <summary>
        /// Holds the synergy scaling tables that GetSynergyScalingWod searches.
        /// </summary>
        [Header("Data")]
        [SerializeField, NotNull]
        WorldmapObjectsMetaData _worldmapObjectsMetaData;

        [Header("Widgets")]
        [SerializeField]
        private AssetReference _rallyScreen;

        [SerializeField]
        AssetReference _speedUpScreen;

        [SerializeField]
        AssetReference _marchRecallConfirmationDialog;

        [SerializeField]
        AssetReference _consumableSliderDialog;

        [SerializeField]
        AssetReference _shieldWarningDialog;

        /// <summary>
        /// Consumable used for recalling a moving march; its id goes into every RecallMarchEvent
        /// and the consumable dialog.
        /// </summary>
        [Header("WodIds")]
        [SerializeField, NotNull]
        WodIdAsset _marchRecallConsumable;

        [SerializeField, NotNull]
        WodIdAsset _maxMarchSlots;

        [SerializeField, NotNull]
        WodIdAsset _marchCapacity;

        [SerializeField, NotNull]
        WodIdAsset _levelRequiredForInterception;

        /// <summary>
        /// Used both for the player's own rally capacity and to find the coefficient stat of other
        /// players' rallies.
        /// </summary>
        [SerializeField, NotNull]
        WodIdAsset _offensiveRallyCapacity;

        [SerializeField, NotNull]
        WodIdAsset _defensiveRallyCapacity;

        /// <summary>
        /// Target stat ids that select which synergy scaling rows apply to gathering or to
        /// delivering.
        /// </summary>
        [SerializeField, NotNull]
        WodIdAsset _gatheringTargetActiveMarchStatWodId;

        [SerializeField, NotNull]
        WodIdAsset _deliveringTargetActiveMarchStatWodId;
        
        /// <summary>
        /// Research whose current level must be above zero for scouting to count as unlocked.
        /// </summary>
        [SerializeField, NotNull]
        WodIdAsset _offenseResearchScoutingStageIncrease;

        #endregion

        #region Moved functionality

        MarchSystem _marchSystem;
        AllianceSystem _allianceSystem;
        WorldMapSystem _worldMapSystem;
        MillenniumStatsSystem _statsSystem;

        #endregion

        #region Added functionality

        /// <summary>
        /// Resolves the shared systems once and caches them, then registers this helper with the
        /// march system and subscribes to rally screen requests.
        /// </summary>
        void Start()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _marchSystem = Systems.Get<MarchSystem>();
            _allianceSystem = Systems.Get<AllianceSystem>();
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _marchSystem.SetHelper(this);

            this.Listeners().Add<OpenRallyScreenEvent>(OnOpenRallyScreenEvent);
        }

        void OnDestroy()
        {
            // Drops every listener registered through this component, including the rally screen
            // subscription from Start.
            this.Listeners().RemoveAll();
        }

        long GetPlayerId()
        {
            return Systems.Get<AccountSystem>().PlayerId;
        }

        public Int32 GetMaxMarchSlots()
        {
            // The stat value is cast to Int32, so any fractional part is truncated.
            return (Int32)_statsSystem.GetStatById(_maxMarchSlots.Id).Value;
        }
        #endregion

        #region From March Display Helper
        /// <summary>
        /// Opens the rally screen asset and passes the event's parameters through unchanged.
        /// </summary>
        void OnOpenRallyScreenEvent(OpenRallyScreenEvent eventData)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_rallyScreen.AssetName, eventData.RallyScreenParameters));
        }

        public Attribution GetMarchAttribution(Com.Elroria.Millennium.Protobuf.Marches.March march)
        {
            // The player's own marches are Own whatever their position or alliance.
            if (march.MarchData.PlayerId == GetPlayerId())
            {
                return Attribution.Own;
            }

            var marchPosition = _marchSystem.GetMarchPosition(march);
            var targetPosition = _marchSystem.GetTargetPosition(march);

            // -1 marks an unknown region; in that case the outlander check is skipped.
            var regionId = -1;
            // A returning march takes the region of its target position, any other march the
            // region of its current position.
            if (_marchSystem.IsMarchReturning(march))
            {
                if (targetPosition != null)
                    regionId = targetPosition.RegionId;
            }
            else
            {
                if (marchPosition != null)
                    regionId = marchPosition.RegionId;
            }
            // A march tied to a region other than the player's base region is Outlander before
            // alliance is considered.
            if (regionId != -1 && regionId != _worldMapSystem.PlayerBasePosition.RegionId)
                return Attribution.Outlander;

            var targetPlayer = Systems.Get<TrackerSystem>().Get<Com.Elroria.Millennium.Protobuf.Player.Player>(march.MarchData.PlayerId);
            // A player with no alliance (id 0) sees every tracked player as Enemy; otherwise only
            // a matching alliance id gives Ally.
            if (targetPlayer != null)
                return ((_allianceSystem.AllianceId == 0) || (_allianceSystem.AllianceId != targetPlayer.AllianceId)) ? Attribution.Enemy : Attribution.Ally;

            // The owner is not in the tracker, so no alliance comparison is possible.
            return Attribution.Unknown;
        }

        /// <summary>
        /// Own march capacity.
        /// </summary>
        public long GetMarchCapacity()
        {
            return (Int64)_statsSystem.GetStatById(_marchCapacity.Id).Value;
        }

        /// <summary>
        /// Rally march types use the offensive rally capacity stat, every other type the plain
        /// march capacity stat.
        /// </summary>
        public long GetOwnMarchCapacity(MarchType marchType)
        {
            var capacity = _marchSystem.IsRally(marchType) ? GetOffensiveRallyCapacity() : GetMarchCapacity();
            return capacity;
        }

        /// <summary>
        /// Get march capacity. In case of the enemy, it will get march coef capacity based on WOD. In case of own march, it will get it from stats.
        /// </summary>
        public long GetMarchCapacity(March march)
        {
            var capacity = 0l;

            if (_marchSystem.IsOwnMarch(march))
            {
                capacity = GetOwnMarchCapacity(march.MarchData.Type);

                // Base defense is further capped by the space left at the target, for example
                // capacity 5000 with max 8000 and occupied 6000 gives 2000.
                if (_marchSystem.IsBaseDefense(march.MarchData.Type))
                {
                    var baseDefenseCapacity = Systems.Get<TrackerSystem>().Get<BaseDefenseCapacity>(march.TargetWorldMapObjectId);
                    if (baseDefenseCapacity != null)
                    {
                        capacity = Math.Min(capacity, baseDefenseCapacity.MaxCapacity - baseDefenseCapacity.OccupiedCapacity);
                    }

                }
            }
            else if (_marchSystem.IsRally(march) && march.MarchData.PrivateData != null)
                // change WOD if want actual enemy rally capacity
                // because now it is always using offensive rally capacity wod value
            {
                // Searches the rally's coefficient stats for the offensive rally capacity id; if
                // none is found the capacity is 0. Enemy marches that are not rallies, or that
                // lack private data, also return 0.
                Stat rallyCapacityCoefStat = march.MarchData.PrivateData.MarchCoefStats.Find(coefStat => coefStat.StatId == _offensiveRallyCapacity.Id);
                capacity = rallyCapacityCoefStat != null ? (long)rallyCapacityCoefStat.CurrentValue : 0;
            }


            return capacity;
        }

        public long GetOffensiveRallyCapacity()
        {
            return (Int64)_statsSystem.GetStatById(_offensiveRallyCapacity.Id).Value;
        }

        public long GetDefensiveRallyCapacity()
        {
            return (Int64)_statsSystem.GetStatById(_defensiveRallyCapacity.Id).Value;
        }

        public Int32 GetLevelRequiredForInterception()
        {
            var stat = Systems.Get<MillenniumStatsSystem>().StatsMetadata.GetGameConstantValueStat(_levelRequiredForInterception.Id);
            return (Int32)stat.Value;
        }

        public Boolean HasUnlockedScouting()
        {
            return Systems.Get<ResearchSystem>().GetCurrentResearchLevelValue(_offenseResearchScoutingStageIncrease.Id) > 0;
        }

        #region Synergies

        /// <summary>
        /// Adds the units of the march itself and of each rally member march, skipping member ids
        /// already counted so the leader is not counted twice.
        /// </summary>
        public Int64 GetMarchUnitCount(March march)
        {
            var unitsCount = 0l;
            var hashSet = new HashSet<long>(); //store all MarchIds already checked

            AddUnitCount(march.MarchData, ref unitsCount, ref hashSet);
            for (var i = 0; march.RallyData != null && i < march.RallyData.Marches.Count; i++)
            {
                MarchData marchData = march.RallyData.Marches[i];

                if (!hashSet.Contains(marchData.Id))
                {
                    AddUnitCount(marchData, ref unitsCount, ref hashSet);
                }
            }
            return unitsCount;
        }

        /**
         * Adds the units of the given march and marks the march as counted.
         */
        void AddUnitCount(MarchData marchData, ref long units, ref HashSet<long> hashSet)
        {
            // Only marches with private army data are counted and marked as seen; any other march
            // adds nothing and stays unmarked.
            if (marchData.PrivateData != null && marchData.PrivateData.Army != null && marchData.PrivateData.Army.Units != null)
            {
                hashSet.Add(marchData.Id);
                for (var i = 0; i < marchData.PrivateData.Army.Units.Count; i++)
                {
                    units += marchData.PrivateData.Army.Units[i].Amount;
                }


            }
        }

        /// <summary>
        /// Sums units over the player's marches: the march itself if it is the player's own, plus
        /// rally members owned by the player.
        /// </summary>
        public long GetUnitCountInOwnMarches()
        {
            var unitsCount = 0l;
            var marches = _marchSystem.GetPlayerMarches();
            for (var i = 0; i < marches.Count; i++)
            {
                var march = marches[i];
                // The set is created anew for each march, so duplicates are skipped only within
                // that march and its rally members.
                var hashSet = new HashSet<long>(); // to be sure not to count twice

                if (_marchSystem.IsOwnMarch(march))
                {
                    AddUnitCount(march.MarchData, ref unitsCount, ref hashSet);
                }
                for (var j = 0; march.RallyData != null && j < march.RallyData.Marches.Count; j++)
                {
                    MarchData ownMarchRallyData = march.RallyData.Marches[j];
                    if (!hashSet.Contains(ownMarchRallyData.Id) && ownMarchRallyData.PlayerId == GetPlayerId())
                    {

                        AddUnitCount(ownMarchRallyData, ref unitsCount, ref hashSet);
                    }
                }
            }
            return unitsCount;
        }

        #endregion


        /// <summary>
        /// Opens the speed-up screen for this march id; the speed-up itself happens on that screen.
        /// </summary>
        public void SpeedUpMarch(March march)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_speedUpScreen.AssetName, new MarchSpeedUpScreenParameters(march.MarchData.Id)));
        }

        public void RecallMarch(March march)
        {
            // A march with no movement data only needs a confirmation dialog; the recall it sends
            // does not buy a consumable.
            if (march.MovementData == null) //already back home, no need to show recall dialog
            {
                EventsManager.SendEvent(new OpenDialog().Set(_marchRecallConfirmationDialog.AssetName, new DialogParameters(() => OnMarchGoHome(march))));
            }
            else
            {
                InventorySystem inventorySystem = Systems.Get<InventorySystem>();
                // Chooses Use when at least one recall consumable is in the inventory, else
                // BuyAndUse; the dialog's integer argument is ignored by both actions.
                bool haveRecallMarchConsumable = inventorySystem.GetConsumableCountById(_marchRecallConsumable.Id) > 0;
                ConsumableEntry.ActionType actionType = haveRecallMarchConsumable ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.BuyAndUse;
                Action<Int32> action = haveRecallMarchConsumable ? (_) => OnUseRecallMarch(march) : (_) => OnBuyAndUseRecallMarch(march);
                var dialogParams = new ConsumableUseDialogParameters().Set(action, actionType, _marchRecallConsumable.Id, Systems.Get<ConsumablesSystem>().PlayerStoreId);
                EventsManager.SendEvent(new OpenDialog().Set(_consumableSliderDialog.AssetName, dialogParams, false));
            }
        }

        void OnMarchGoHome(March march)
        {
            EventsManager.SendEvent(new RecallMarchEvent().Set(march.MarchData.OwningBaseId, march.MarchData.Id, _marchRecallConsumable.Id, false));
        }

        void OnUseRecallMarch(March march)
        {
            EventsManager.SendEvent(new RecallMarchEvent().Set(march.MarchData.OwningBaseId, march.MarchData.Id, _marchRecallConsumable.Id, false));
        }

        void OnBuyAndUseRecallMarch(March march)
        {
            // Same recall event as OnUseRecallMarch except the last flag is true, asking for the
            // consumable to be bought as part of the recall.
            EventsManager.SendEvent(new RecallMarchEvent().Set(march.MarchData.OwningBaseId, march.MarchData.Id, _marchRecallConsumable.Id, true));
        }

        /// <summary>
        /// Reacts to a failed march send. A null error is ignored, a peace-shield error may resend
        /// the march, and any other code shows an error dialog and throws.
        /// </summary>
        public void HandleError(ErrorMessage error, int messageId, ISendMarchData data)
        {
            if (error == null)
            {
                return;
            }

            switch (error.Code)
            {
                case ErrorCodes.PEACE_SHIELD_ACTIVE:
                    // Only a MarchSetupModel can be resent; for other data this error is consumed
                    // without a dialog or an exception.
                    MarchSetupModel model = data as MarchSetupModel;
                    if (model != null)
                    {
                        // Marks the march as aggressive before it is sent again.
                        model.Aggressive = true;
                        // While the player's peace shield still has time left the player must
                        // confirm in the warning dialog; otherwise the march is resent at once.
                        if (Systems.Get<ConsumablesSystem>().GetHandler<ConsumablePeaceShieldHandler>().TimeLeft > 0)
                        {
                            EventsManager.SendEvent(new OpenDialog().Set(_shieldWarningDialog.AssetName,
                                new DialogParameters(() => SendMarch(model))));
                        }
                        else
                        {
                            SendMarch(model);
                        }
                    }

                    break;

                default:
                    // Callers see a CommandException carrying the error and message id after the
                    // dialog is opened.
                    CommandsUtils.OpenErrorDialog(error);
                    throw new CommandException(error, messageId);
            }
        }

        public void SendMarch(MarchSetupModel model)
        {
            if (model != null)
            {
                // Validation reports back through a callback, and the march is sent only when the
                // result is Success; a null model does nothing.
                _marchSystem.MarchSetupHelper.ValidateMarch(model, result =>
                {
                    if (result == ValidateResult.Success)
                    {
                        _marchSystem.MarchSetupHelper.SendMarch(model);
                    }
                });
            }
        }

        public Boolean IsMarchAllied(March march)
        {
            // The player's own marches always count as allied; otherwise both alliance ids must
            // match and be non-zero, so two players with no alliance are not allied.
            return _marchSystem.IsPlayerMarch(march) || (march.AllianceId != 0 && march.AllianceId == _allianceSystem.AllianceId);
        }

        public bool IsMarchIncomingAttack(March march)
        {
            // An incoming attack targets the player, is not allied and is not on its way back.
            return march.TargetPlayerId == GetPlayerId() && !_marchSystem.MarchHelper.IsMarchAllied(march) && !_marchSystem.IsMarchReturning(march);
        }

        #region Moved functionality
        /// <summary>
        /// Focuses the camera on a march and reports the click. The click event is sent whenever
        /// the march exists, even if the camera could not follow it.
        /// </summary>
        public void SelectMarch(Int64 marchId)
        {
            var march = _marchSystem.GetMarch(marchId);
            if (march != null)
            {
                // If the march has no followable display yet, the map is moved to the march
                // position and following is tried once more.
                if (!CameraFollowMarch(marchId))
                {
                    var marchPosition = _marchSystem.GetMarchPosition(march);
                    if (marchPosition != null)
                    {
                        EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(marchPosition));
                        CameraFollowMarch(marchId);
                    }
                }

                EventsManager.SendEvent(new MarchClickedEvent().Set(marchId));
            }
        }

        /// <summary>
        /// Returns true only when the display tracker holds a vehicle display with a vehicle
        /// component for this march; the follow event is sent only then.
        /// </summary>
        bool CameraFollowMarch(Int64 marchId)
        {
            var marchDisplay = _marchSystem.MarchDisplayManager.MarchDisplayTracker.GetTrackable<MarchDisplayVehicleMove>(marchId);
            if (marchDisplay != null && marchDisplay.VehicleComponent != null)
            {
                EventsManager.SendEvent(new WorldMapCameraFollowEvent().Set(marchDisplay.VehicleComponent));
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Interpolates a boost from the threshold list of each matching scaling row, starting at
        /// 1.0, which is also returned when nothing matches. Thresholds at or below the unit count
        /// set the boost to their value. The first one above it interpolates linearly from the
        /// previous point. For thresholds (100, 1.2) and (300, 1.5) and 200 units, the boost is 1.2
        /// + (1.5 - 1.2) * 100 / 200 = 1.35. Counts past the last threshold keep that threshold's
        /// boost.
        /// </summary>
        public double GetSynergyScalingWod(int targetActiveMarchStatWodId, int unitClassWodId, long unitCount)
        {
            var synergyBoost = 1.0;

            for (int i = 0; i < _worldmapObjectsMetaData.SynergyScalings.Length; i++)
            {
                var synergyScalingWod = _worldmapObjectsMetaData.SynergyScalings[i];
                if (synergyScalingWod.TargetActiveMarchStatWodId == targetActiveMarchStatWodId && synergyScalingWod.UnitClassWodId == unitClassWodId)
                {
                    // lowest amount of units that syn should apply
                    var unitCountLowerInterval = 0l;
                    foreach (var synergyThresholdWod in synergyScalingWod.SynergyThresholds)
                    {
                        if (synergyThresholdWod.AmountOfUnits > unitCount)
                        {
                            var synUnitCount = (double)(unitCount - unitCountLowerInterval);
                            var interval = (double)(synergyThresholdWod.AmountOfUnits - unitCountLowerInterval);
                            var percent = synUnitCount / interval;
                            synergyBoost += (synergyThresholdWod.Boost - synergyBoost) * percent;

                            break;
                        }

                        unitCountLowerInterval = synergyThresholdWod.AmountOfUnits;
                        synergyBoost = synergyThresholdWod.Boost;
                    }
                }
            }

            return synergyBoost;
        }
        
        /// <summary>
        /// Synergy boost for gathering marches of the given unit class.
        /// </summary>
        public double GetSynergyGathering(int unitClassWodId, long unitCount)
        {
            return GetSynergyScalingWod(_gatheringTargetActiveMarchStatWodId.Id, unitClassWodId, unitCount);
        }

        /// <summary>
        /// Synergy boost for delivering marches of the given unit class.
        /// </summary>
        public double GetSynergyDelivering(int unitClassWodId, long unitCount)
        {
            return GetSynergyScalingWod(_deliveringTargetActiveMarchStatWodId.Id, unitClassWodId, unitCount);
        }

        #endregion

    }
}
