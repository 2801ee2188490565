/*
 * A Behavior Designer decorator that runs its child once per entry of the shared building
 * sequence. Before each run it writes that entry's slot id and building id into the shared
 * construct-building command. The loop stops at the end of the sequence or after a child fails.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using BehaviorDesigner.Runtime.Tasks;
    using UnityEngine;

    [TaskCategory("Windows batch")]
    [TaskDescription("Loops through each building to be built")]
    public class ForeachBuildingConstructionDecorator : Decorator
    {
        public SharedMainBaseBuildingsSequence BuildingsSequence;
        private int _executionCount;
        private TaskStatus _executionStatus;
        public SharedScriptableCommand BuildBuildingCommand;

        public override void OnStart()
        {
            base.OnStart();
            SetCurrentBuilding(_executionCount);
        }

        public override bool CanExecute()
        {
            // With 3 entries the child runs at counts 0, 1 and 2; a Failure status from any run
            // ends the loop early.
            return _executionCount < BuildingsSequence.Value.BuildingsSequence.Count && _executionStatus != TaskStatus.Failure;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            _executionStatus = childStatus;
            SetCurrentBuilding(++_executionCount);
        }

        public override void OnEnd()
        {
            // OnEnd clears both counter and status so the next activation starts again from the
            // first entry.
            _executionCount = 0;
            _executionStatus = TaskStatus.Inactive;
        }

        public override void OnReset()
        {
            _executionCount = 0;
        }

        private void SetCurrentBuilding(int index)
        {
            // The bound check skips the call made after the last child, where the index equals the
            // count. If the command is not a ScriptableConstructBuildingCommand, nothing is
            // written.
            if (index < BuildingsSequence.Value.BuildingsSequence.Count)
            {
                var buildingSequence = BuildingsSequence.Value.BuildingsSequence[index];
                var constructBuildingCommand = BuildBuildingCommand.Value as ScriptableConstructBuildingCommand;

                if (constructBuildingCommand != null)
                {
                    constructBuildingCommand._slotId = buildingSequence.Id.ToString();
                    constructBuildingCommand._buildingId = buildingSequence.BuildingId.ToString();
                }
            }
        }
    }
}
