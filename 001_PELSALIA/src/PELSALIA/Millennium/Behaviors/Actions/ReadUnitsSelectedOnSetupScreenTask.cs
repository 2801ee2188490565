/*
 * Publishes how many units of one unit class are currently selected on the march setup screen.
 * OnStart subscribes to march setup update events, and each event recomputes the class total into
 * a cached field. OnUpdate only copies that cached value to the shared output. It returns Running
 * when persistent and Success otherwise. Completion and reset unsubscribe and zero the cache.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;
using SharedVariable = BehaviorDesigner.Runtime.SharedVariable;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("WorldMap/Marches")]
    [TaskDescription("Outputs the amount of units that were selected for the given type. Succeeds even when zero. Designed to be activelly polled to get new values.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class ReadUnitsSelectedOnSetupScreenTask : Action
    {
        [Tooltip("Reference to unit characteristic to count the amount of unit type owned by player")]
        public WodIdAsset InputUnitCharacteristicType;
        
        [Tooltip("Amount of the given unit type that was selected")]
        public SharedLong OutputUnitAmountSelected;

        [Tooltip("Should always poll (more efficient than repeating the action)")]
        public bool InputIsPersistent;

        /// <summary>
        /// Most recent class total taken from an event. It is zeroed on each start, so the output
        /// reads 0 until the first event after starting.
        /// </summary>
        private long _lastReadValue;

        public override void OnStart()
        {
            // Removing the listener before adding it keeps a restarted task from registering the
            // handler twice. The same call also zeroes the cached count.
            CleanUpAction();
            EventsManager.AddListener<MarchSetupUpdatedEvent>(OnMarchSetupUpdatedEvent);
        }
        
        public override TaskStatus OnUpdate()
        {
            // The count changes only in the event handler, so each tick just republishes it.
            // Persistent mode keeps the task Running so later events keep reaching the output.
            OutputUnitAmountSelected.SetValue(_lastReadValue);
            return InputIsPersistent ? TaskStatus.Running : TaskStatus.Success;
        }
        
        public override void OnBehaviorComplete()
        {
            CleanUpAction();
        }

        public override void OnReset()
        {
            CleanUpAction();
        }

        private void CleanUpAction()
        {
            RemoveListeners();
            _lastReadValue = 0;
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<MarchSetupUpdatedEvent>(OnMarchSetupUpdatedEvent);
        }

        protected void OnMarchSetupUpdatedEvent(MarchSetupUpdatedEvent gameEvent)
        {   
            // A null event leaves the previous count in place.
            if (gameEvent != null)
            {
                MarchSetupModel marchSetupModel = gameEvent.MarchSetupModel;

                long amountOfUnitsOfCharacteristic =
                    GetAmountOfUnitsOfCharacteristic(InputUnitCharacteristicType.Id, marchSetupModel.Units);
                _lastReadValue = amountOfUnitsOfCharacteristic;
            }
        }

        /// <summary>
        /// Returns the total amount of all units whose TargetClassWodId matches and that are present
        /// in the selection, summed over the class; 0 when none is selected.
        /// </summary>
        private static long GetAmountOfUnitsOfCharacteristic(int unitCharacteristicTypeWodId,
            IDictionary<int, long> units)
        {
            // Walks every unit definition rather than the selection, so a selected unit only
            // counts through a definition with the matching class id. For example, a selection of
            // {101: 5, 102: 3, 200: 4} where 101 and 102 belong to the class gives 8, and ids with
            // no definition are never read.
            UnitsSystem unitsSystem = Systems.Get<UnitsSystem>();
            List<UnitWod> unitWods = unitsSystem.GetRawUnitList();
            long totalAmountOfUnits = 0;
            for (int i = 0; i < unitWods.Count; i++)
            {
                UnitWod unitWod = unitWods[i];
                if (unitWod.TargetClassWodId == unitCharacteristicTypeWodId && units.TryGetValue(unitWod.Id, out long amountOfUnits))
                {
                    totalAmountOfUnits += amountOfUnits;
                }
            }

            return totalAmountOfUnits;
        }
    }
}
