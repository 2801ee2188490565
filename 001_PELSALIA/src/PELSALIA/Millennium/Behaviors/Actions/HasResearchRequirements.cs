/*
 * Behavior tree condition that decides whether the next level of a research characteristic could
 * be started. It gets the next level id from the research system, loads that level's data and
 * checks its requirements. When InputInstantOnly is false, it also checks the costs and whether
 * any RESEARCH queue is free. The systems are fetched in OnStart, so they are looked up again each
 * time the task starts.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Research")]
    [TaskDescription("Indicates if all requirements of a given research characteristic are fulfilled. It will check against the next research level on player. Supports checking only requirements for instant research.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Research.png")]
    public class HasResearchRequirements : Conditional
    {
        public SharedInt InputResearchCharacteristicWodId;

        /// <summary>
        /// Indicates if only the instant requirements like level should be considered
        /// or if costs and queue availability should be checked too.
        /// </summary>
        public SharedBool InputInstantOnly;

        private ResearchSystem _researchSystem;
        private MillenniumTaskSystem _taskSystem;

        public override void OnStart()
        {
            _researchSystem = Systems.Get<ResearchSystem>();
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var researchCharacteristicWodId = InputResearchCharacteristicWodId.Value;
            var nextResearchLevelId = _researchSystem.GetNextLevelIdFromCharacteristicId(researchCharacteristicWodId);
            // A next level id of zero is read as no further level, so the task fails before any
            // level data is loaded.
            if (nextResearchLevelId == 0)
            {
                return TaskStatus.Failure;
            }

            ResearchWod nextResearchLevelData = _researchSystem.GetResearchLevelsWod(nextResearchLevelId);

            if (!RequirementCheckerUtils.AreRequirementsMet(nextResearchLevelData.Requirements))
            {
                return TaskStatus.Failure;
            }

            // The requirements above apply in both modes, but costs and queues are checked only
            // when instant-only is off. Any single failed check returns Failure.
            if (!InputInstantOnly.Value)
            {
                if (!RequirementCheckerUtils.AreCostsMet(nextResearchLevelData.Costs))
                {
                    return TaskStatus.Failure;
                }

                // If no RESEARCH queue is free, the research could not be queued right now.
                if (_taskSystem.CountAvailableQueuesForType("RESEARCH") == 0)
                {
                    return TaskStatus.Failure;
                }
            }

            return TaskStatus.Success;
        }
    }
}
