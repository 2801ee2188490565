/*
 * Publishes the selected unit amounts on the march setup screen as one value per tier. Each march
 * setup update event rebuilds a tier-to-amount map from the event's unit selection, skipping one
 * non-combat class. It converts the map into the tier array that OnUpdate copies to the shared
 * output. Cleanup runs on start, completion and reset. It unsubscribes, reallocates the array from
 * the tier count and reseeds the map with every known tier at zero.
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
    [TaskDescription("Outputs the amount of units that were selected and save it per tier")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class ReadUnitsSelectedPerTierOnSetupScreenTask : Action
    {
        [Tooltip("Amount of the given unit type that was selected")]
        public SharedLongArray OutputUnitAmountSelected;

        [Tooltip("Should always poll (more efficient than repeating the action)")]
        public bool InputIsPersistent;

        [Tooltip("Wod Id of a non-combat unit class, to ignore it")]
        public WodIdAsset InputNonCombatUnitClassWodId;
        
        /// <summary>
        /// One slot per tier, sized from the tier count at each cleanup and replaced after every
        /// event by the converted map.
        /// </summary>
        private long[] _lastReadValues;
        private UnitsSystem _unitsSystem;
        /// <summary>
        /// Maps tier to summed selected amount. Keys are seeded from every unit definition's tier,
        /// so tiers with nothing selected still appear with 0.
        /// </summary>
        private readonly Dictionary<int, long> _tierToUnitAmountMap = new Dictionary<int, long>();

        public override void OnAwake()
        {
            // Cached here because CleanUpAction, which runs from OnStart, already needs it.
            _unitsSystem = Systems.Get<UnitsSystem>();
        }

        public override void OnStart()
        {
            CleanUpAction();
            EventsManager.AddListener<MarchSetupUpdatedEvent>(OnMarchSetupUpdatedEvent);
        }

        public override TaskStatus OnUpdate()
        {
            OutputUnitAmountSelected.SetValue(_lastReadValues);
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

            int amountOfTiers = _unitsSystem.GetAmountOfTiers();
            // Allocating a fresh array means the output starts with all tiers at 0 until an event
            // arrives.
            _lastReadValues = new long[amountOfTiers];
            _tierToUnitAmountMap.Clear();

            var unitWodList = _unitsSystem.GetRawUnitList();
            for (int i = 0; i < unitWodList.Count; i++)
            {
                UnitWod unitWod = unitWodList[i];
                _tierToUnitAmountMap[unitWod.Tier] = 0;
            }
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<MarchSetupUpdatedEvent>(OnMarchSetupUpdatedEvent);
        }

        private void OnMarchSetupUpdatedEvent(MarchSetupUpdatedEvent gameEvent)
        {
            if (gameEvent != null)
            {
                // Zeroing the entries rather than clearing the map keeps the seeded tier keys.
                // Each event therefore recomputes totals from scratch instead of adding to the
                // previous ones.
                foreach (int tier in _tierToUnitAmountMap.Keys.ToList())
                {
                    _tierToUnitAmountMap[tier] = 0;
                }
                
                // Without an asset the excluded class id falls back to 0, so only units whose
                // class id is 0 are skipped.
                int nonCombatUnitClassWodId = InputNonCombatUnitClassWodId != null ? InputNonCombatUnitClassWodId.Id : 0;
                MarchSetupModel marchSetupModel = gameEvent.MarchSetupModel;
                foreach (KeyValuePair<int, long> unitIdToAmount in marchSetupModel.Units)
                {
                    int unitId = unitIdToAmount.Key;
                    long amountOfUnits = unitIdToAmount.Value;
                    UnitWod unitWod = _unitsSystem.GetUnitWod(unitId);

                    if (unitWod.TargetClassWodId == nonCombatUnitClassWodId)
                    {
                        continue;
                    }
                    // TryGetValue yields 0 for a tier that was not seeded, so that tier starts a
                    // new entry. For example, two tier-2 units selected as 10 and 5 give tier 2 a
                    // total of 15.
                    _tierToUnitAmountMap.TryGetValue(unitWod.Tier, out long tierAmountOfUnits);
                    _tierToUnitAmountMap[unitWod.Tier] = tierAmountOfUnits + amountOfUnits;
                }
                
                // The previous array is passed along with the map, and OnUpdate publishes whatever
                // array comes back.
                _lastReadValues = WorldMap.OutputRequiredAmountOfUnitsToBeatBase.UnitTierToAmountMapToArray(_tierToUnitAmountMap, _lastReadValues);
            }
        }
    }
}
