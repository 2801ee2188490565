/*
 * Unity component that, on Start, registers itself with MillenniumStatsSystem, caches that
 * system's formatting helper and the localization system, and has the units and traps systems set
 * their stats. After that it serves stat queries: localized stat names, quantity strings, the
 * ability changes between two levels, durations adjusted by speed and reduction stats, and the
 * current base level. Most stat ids are inspector-set integers with defaults, while the reductions
 * and base level use WodIdAsset references. Every method except GetFormattedStatAmount reads
 * fields filled in Start, so Start must have run first.
 */
using PELSALIA.Millennium;

using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millennium.Stats
{
    public class StatsSystemHelper : MonoBehaviour
    {
        [SerializeField]
        public int PlayerPowerWodId = 100205;
        [SerializeField]
        public int TrapCapacityWodId = 340006;
        [SerializeField]
        public int UnitTrainingCapacityWodId = 1011002;
        [SerializeField]
        public int HospitalCapacityWodId = 340043;
        [SerializeField]
        public int SupplyDepotCapacityWodId = 340045;
        [SerializeField]
        public int OxygenPossessedWodId = 1011002;
        [SerializeField]
        public int MetalPossessedWodId = 1011002;
        [SerializeField]
        public int SilicatesPossessedWodId = 1011002;
        [SerializeField]
        public int EnergyPossessedWodId = 1011002;
        [SerializeField]
        public int SoftCurrencyPossessedWodId = 1011002;
        [SerializeField]
        public int ConstructionSpeedModifierId = 340040;
        [SerializeField]
        public int ResearchSpeedModifierId = 1011034;
        [SerializeField]
        public int UnitTrainingSpeedModifierId = 1011001;
        [SerializeField]
        public int TrapProductionSpeedModifierId = 1011035;
        [SerializeField]
        public int TotalMightStatId = 100205;
        [SerializeField]
        public WodIdAsset ConstructionTimeReductionStatId;
        [SerializeField]
        public WodIdAsset ResearchTimeReductionStatId;
        [SerializeField]
        public WodIdAsset HealingSpeedModifierId;
        [SerializeField]
        private WodIdAsset _baseLevelStatWodId;

        private LocalizationSystem _locaSystem;
        private MillenniumStatsSystem _statsSystem;

        private PELSALIA.Millennium.StatFormattingHelper _formattingHelper;

        private void Start()
        {
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _statsSystem.SetStatsHelper(this);
            _formattingHelper = _statsSystem.StatFormattingHelper;
            Systems.Get<UnitsSystem>().SetUnitStats();
            Systems.Get<TrapsSystem>().SetTrapStats();
            _locaSystem = Systems.Get<LocalizationSystem>();
        }

        /// <summary>
        /// Builds the localization key by formatting the stat's Name with the Name affix, then
        /// looks that key up.
        /// </summary>
        public string GetLocalizedStatDescription(IItemWod rewardStatWod)
        {
            return _locaSystem.Text(Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes.Name.Format(rewardStatWod.Name));
        }

        public string GetFormattedStatAmount(double quantity)
        {
            return quantity.ToQuantityString();
        }

        /// <summary>
        /// Returns the target level's abilities that differ from a baseline. Entries whose quantity
        /// equals the modifier's init value are dropped, so unchanged stats do not appear. A null
        /// target gives an empty list.
        /// </summary>
        public List<IQuantityItemWod> GetIncrementalAbilities(ILevelWod target, ILevelWod current)
        {
            if (target == null)
            {
                return new List<IQuantityItemWod>(0);
            }

            var incrementalAbilities = new List<IQuantityItemWod>();

            // With no current level there are no prior values. Abilities that have a stat modifier
            // are converted through GetDeltaInit; those without one keep their raw quantity and
            // are compared with GetInitValue(null).
            if (current == null)
            {
                for (var i = 0; i < target.Abilities.Count; i++)
                {
                    var ability = target.Abilities[i];
                    var modifier = _statsSystem.GetStatModifier(ability.Id);
                    if (modifier != null)
                    {
                        var value = _formattingHelper.GetDeltaInit(ability.Quantity, modifier);
                        ability = new QuantityItemWod(ability.Id, value);
                    }

                    if (!_formattingHelper.IsEqual(ability.Quantity, _formattingHelper.GetInitValue(modifier)))
                    {
                        incrementalAbilities.Add(ability);
                    }
                }
            }
            else
            {
                for (var j = 0; j < target.Abilities.Count; j++)
                {
                    IQuantityItemWod abilityDelta = null;
                    var targetAbility = target.Abilities[j];
                    StatModifierWod modifier = null;
                    // The inner scan stops at the first current ability with the same id.
                    // Abilities present only in current are never visited, so they never appear in
                    // the result.
                    for (var k = 0; k < current.Abilities.Count; k++)
                    {
                        if (current.Abilities[k].Id == targetAbility.Id)
                        {
                            modifier = _statsSystem.GetStatModifier(targetAbility.Id);
                            var delta = _formattingHelper.GetDelta(targetAbility.Quantity,
                                current.Abilities[k].Quantity, modifier);
                            abilityDelta = new QuantityItemWod(target.Abilities[j].Id, delta);
                            break;
                        }
                    }

                    // The ability was absent from current. The raw target ability is kept, and
                    // modifier stays null for the init-value comparison.
                    if (abilityDelta == null)
                    {
                        abilityDelta = targetAbility;
                    }

                    if (!_formattingHelper.IsEqual(abilityDelta.Quantity, _formattingHelper.GetInitValue(modifier)))
                    {
                        incrementalAbilities.Add(abilityDelta);
                    }
                }
            }

            return incrementalAbilities;
        }

        /// <summary>
        /// Picks a speed stat by type, plus a flat reduction stat for construction and research
        /// only. It then computes ceil((raw / speed - reduction) * iterations), floored at 0.
        /// Example: raw 100, speed 2, reduction 10 and 3 iterations give ceil((50 - 10) * 3) = 120.
        /// Types without a case throw ArgumentOutOfRangeException.
        /// </summary>
        public int GetModifiedTimeInSeconds(TimeStatModifierType type, int rawTimeInSeconds,
            long numIterations = 1L)
        {
            WodIdAsset reductionId = null;
            int speedModifierId;
            switch (type)
            {
                case TimeStatModifierType.BaseConstruction:
                    speedModifierId = ConstructionSpeedModifierId;
                    reductionId = ConstructionTimeReductionStatId;
                    break;
                case TimeStatModifierType.UnitTraining:
                    speedModifierId = UnitTrainingSpeedModifierId;
                    break;
                case TimeStatModifierType.TrapConstruction:
                    speedModifierId = TrapProductionSpeedModifierId;
                    break;
                case TimeStatModifierType.Research:
                    speedModifierId = ResearchSpeedModifierId;
                    reductionId = ResearchTimeReductionStatId;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(type), type, null);
            }

            var speedUp = 1.0;
            // A speed id of 0 leaves the divisor at 1, so the raw time is not sped up.
            if (speedModifierId != 0)
            {
                var speedStat = _statsSystem.GetStatById(speedModifierId);
                speedUp = speedStat.Value;
            }

            var deduction = 0.0;
            if (reductionId != null)
            {
                var reductionStat = _statsSystem.GetStatById(reductionId.Id);
                // A stat that does not implement IValueStat counts as no reduction. The value is
                // narrowed to float before it is used as a double.
                deduction = reductionStat is IValueStat value ? (float) value.Value : 0.0;
            }
            
            // The reduction sits inside the multiplied term, so it is subtracted once per
            // iteration, not once in total.
            var modifiedTime = (int)System.Math.Ceiling((rawTimeInSeconds / speedUp - deduction) * numIterations);
            // Clamps the result so that a reduction larger than the sped-up time gives 0 rather
            // than a negative duration.
            return Mathf.Max(0, modifiedTime);
        }

        /// <summary>
        /// Truncates the stat's value to an int. This needs the base level WodIdAsset assigned in
        /// the inspector.
        /// </summary>
        public int GetCurrentBaseLevel()
        {
            return (int) _statsSystem.GetStatById(_baseLevelStatWodId.Id).Value;
        }
    }
}
