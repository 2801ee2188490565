/*
 * Behavior tree condition that tests whether a unit or trap is usable by the player. The owning
 * system is chosen by HasTrainingRequirements.GetCombatAssetForCombatantType, and then the blocked
 * and locked checks run as the two flags allow.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Units")]
    [TaskDescription("Indicates the combatant is available for the player (locked or blocked).")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class IsCombatantAvailable : Conditional
    {
        public SharedInt InputCombatantWodId;

        private UnitsSystem _unitsSystem;
        private TrapsSystem _trapsSystem;

        [Tooltip("Indicates if we should check if the combatant is locked (has all the research) for the player.")]
        public bool InputLockedCheck = true;

        [Tooltip("Indicates if we should check if the combatant is blocked (could fit them into the base) for the player.")]
        public bool InputBlockedCheck = true;

        public override void OnAwake()
        {
            _unitsSystem = Systems.Get<UnitsSystem>();
            _trapsSystem = Systems.Get<TrapsSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var combatantWodId = InputCombatantWodId.Value;
            var assetSystem = HasTrainingRequirements.GetCombatAssetForCombatantType(combatantWodId, _unitsSystem, _trapsSystem);

            // The result starts as available, and each enabled check can only clear it. With both
            // flags off the task succeeds; with both on, a combatant that is either blocked or
            // locked gives Failure.
            var isCombatantAvailable = true;

            if (InputBlockedCheck)
            {
                isCombatantAvailable &= !assetSystem.IsBlocked(combatantWodId);
            }

            if (InputLockedCheck)
            {
                isCombatantAvailable &= !assetSystem.IsLocked(combatantWodId);
            }

            return isCombatantAvailable
                ? TaskStatus.Success
                : TaskStatus.Failure;
        }
    }
}
