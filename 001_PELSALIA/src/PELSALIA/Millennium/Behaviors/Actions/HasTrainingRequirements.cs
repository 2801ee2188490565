/*
 * Behavior tree condition that checks whether the player can afford to train a given amount of a
 * unit or trap. A static helper picks the units system when it holds the id and otherwise falls
 * back to the traps system. The chosen system then works out the costs for the amount, and the
 * stats system decides whether they can be paid. Other conditions in this folder reuse the helper.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Units")]
    [TaskDescription("Indicates if all requirements of a unity type (or trap type) and amount are met.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class HasTrainingRequirements : Conditional
    {
        public SharedInt InputCombatantWodId;
        public SharedLong InputCombatantAmount;

        private MillenniumStatsSystem _statSystem;
        private UnitsSystem _unitsSystem;
        private TrapsSystem _trapsSystem;

        public override void OnAwake()
        {
            _unitsSystem = Systems.Get<UnitsSystem>();
            _trapsSystem = Systems.Get<TrapsSystem>();
            _statSystem = Systems.Get<MillenniumStatsSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var combatantWodId = InputCombatantWodId.Value;
            var assetSystem = GetCombatAssetForCombatantType(combatantWodId, _unitsSystem, _trapsSystem);
            // The costs come from whichever system owns the id, computed for the requested amount.
            var costs = assetSystem.GetCosts(combatantWodId, InputCombatantAmount.Value);
            var areCostsMet = _statSystem.CanAffordResourceCosts(costs);

            return areCostsMet
                ? TaskStatus.Success
                : TaskStatus.Failure;
        }

        public static CombatAssetSystem GetCombatAssetForCombatantType(int combatantWodId, UnitsSystem unitsSystem, TrapsSystem trapsSystem)
        {
            var assetId = combatantWodId;
            // Any id the units system does not report as its own goes to the traps system,
            // including ids that neither system knows.
            CombatAssetSystem assetSystem = unitsSystem.HasAsset(assetId) ? (CombatAssetSystem)unitsSystem : trapsSystem;

            return assetSystem;
        }
    }
}
