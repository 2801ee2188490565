/*
 * Behavior tree condition that checks whether the task system holds a training task for a
 * combatant. The shared helper decides from the id whether UNIT or TRAP tasks are searched. Then
 * either any task of that type counts, or only one whose WodItemId equals the id.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Units")]
    [TaskDescription("Indicates if there is already a task for a given combatant (or any combatant).")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class IsCombatantBeingTrained : Conditional
    {
        public SharedInt InputCombatantWodId;

        [Tooltip("Compare only the type of the combatant (unit or trap), but not the class (tank or barrier)")]
        public bool InputCompareTypeOnly;

        private MillenniumTaskSystem _taskSystem;
        private UnitsSystem _unitsSystem;
        private TrapsSystem _trapsSystem;

        public override void OnAwake()
        {
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
            _unitsSystem = Systems.Get<UnitsSystem>();
            _trapsSystem = Systems.Get<TrapsSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var combatantWodId = InputCombatantWodId.Value;

            var assetSystem = HasTrainingRequirements.GetCombatAssetForCombatantType(combatantWodId, _unitsSystem, _trapsSystem);
            // This is a reference comparison, so anything not routed to the units system,
            // including unknown ids, searches TRAP tasks.
            var taskType = assetSystem == _unitsSystem ? "UNIT" : "TRAP";

            var tasksForType = _taskSystem.GetTasksForType(taskType);
            if (tasksForType.Count == 0)
            {
                return TaskStatus.Failure;
            }

            // When comparing by type only, any task of the type succeeds, whichever combatant it
            // is training.
            if (InputCompareTypeOnly)
            {
                return TaskStatus.Success;
            }

            // Otherwise a task must carry exactly this id. For example, id 12 with tasks for 7 and
            // 12 succeeds on the second task.
            for (int i = 0; i < tasksForType.Count; i++)
            {
                var task = tasksForType[i];
                if (task.WodItemId == combatantWodId)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }
}
