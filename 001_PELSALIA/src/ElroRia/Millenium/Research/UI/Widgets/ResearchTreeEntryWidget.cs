/*
 * Research version of a skill tree node. Its icon, name, levels and lock states come from
 * ResearchSystem for the node's SkillId, and pressing it requests the research details screen. It
 * redraws on research updates and on active-task updates of the RESEARCH type, and it looks up the
 * task whose item is the research's next level.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.SkillTree;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using ElroRia.Millenium.UI.Helpers.Events;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>


/// <summary>
/// Widget node that can show information about a research node in the research tree.
/// </summary>
namespace ElroRia.Millenium.Research.UI.Widgets
{
    public class ResearchTreeEntryWidget : SkillTreeSkillWidget
    {
        private ResearchSystem CurrentResearchSystem { get; set; }

        protected override IPromise InitializeData()
        {
            // Set before base.InitializeData runs, because the overridden properties below read
            // it.
            CurrentResearchSystem = Systems.Get<ResearchSystem>();
            return base.InitializeData();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<ResearchUpdatedEvent>(OnResearchUpdated)
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            base.AddListeners();
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            // Active-task updates of any other task type are ignored.
            if (TaskTypeString.Equals(eventData.TaskType))
            {
                UpdateVisuals();
            }
        }

        private void OnResearchUpdated(GameEvent eventData)
        {
            UpdateVisuals();
        }

        protected override void OnSkillPressed()
        {
            // The event carries only the skill id; the click sound plays only when one is
            // assigned.
            EventsManager.SendEvent(new OpenResearchDetailsScreenEvent().Set(Model.SkillId));
            if (ClickSound != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(ClickSound);
            }
        }

        protected override string IconAssetName => CurrentResearchSystem.GetResearchIconList(Model.SkillId);
        protected override string SkillNameId => CurrentResearchSystem.GetResearchName(Model.SkillId);
        protected override int CurrentSkillLevel => CurrentResearchSystem.GetCurrentResearchLevelValue(Model.SkillId);
        protected override int MaxSkillLevel => CurrentResearchSystem.GetMaxLevelValue(Model.SkillId);
        protected override bool IsRequirementLocked => CurrentResearchSystem.IsNextLevelRequirementLocked(Model.SkillId);
        protected override bool IsSkillLocked => CurrentResearchSystem.IsResearchLocked(Model.SkillId);
        protected override string TaskTypeString => "RESEARCH";

        protected override void FindTaskForCurrentSkill()
        {
            // Reset first so no stale task remains when nothing matches. Among tasks of type
            // RESEARCH, the first whose WodItemId equals the next level id of this characteristic
            // is taken.
            TaskForCurrentSkill = null;
            IList<ITask> tasks = Systems.Get<ITaskSystem>().GetTasksForType(TaskTypeString);
            for (int index = 0; index < tasks.Count; index++)
            {
                ITask task = tasks[index];
                if (task.WodItemId == CurrentResearchSystem.GetNextLevelIdFromCharacteristicId(Model.SkillId))
                {
                    TaskForCurrentSkill = task;
                    break;
                }
            }
        }
    }
}
/** @} */ // end of Research
