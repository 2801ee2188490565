/*
 * Turns a completed or cancelled research task into a NotificationEvent that carries the research
 * icon, a notification id from ResearchSystem's helper and the localized task name. ResearchSystem
 * creates it on first use and passes it to the task utilities.
 */
namespace PELSALIA.Millennium.Research
{
    using System;
    using PELSALIA.Millennium.Tasks;
    using ElroRia.Millenium.Research;
    using ElroRia.Moonshots.Millenium.Notifications;
    using ElroRia.Moonshots.Shared;

    public class ResearchTaskTerminationNotificationBuilder : ITaskTerminationNotificationBuilder
    {
        private readonly ResearchSystem _researchSystem;
        private readonly ILocalizationSystem _localizationSystem;

        public ResearchTaskTerminationNotificationBuilder(ResearchSystem researchSystem
                                                        , ILocalizationSystem localizationSystem)
        {
            _researchSystem = researchSystem;
            _localizationSystem = localizationSystem;
        }

        /// <summary>
        /// The title is the localized task name, and the icon is looked up from the task's wod item
        /// id, which may be a level or a characteristic id. Completed and cancelled differ only in
        /// the notification id.
        /// </summary>
        public NotificationEvent Build(ITask task, TaskTerminationReason taskTerminationReason)
        {
            string taskTitle = _localizationSystem.Text(task.Name);
            string taskIcon = _researchSystem.GetResearchIcon(task.WodItemId);

            NotificationEvent notification;

            switch (taskTerminationReason)
            {
                case TaskTerminationReason.TaskCompleted:
                    notification = new NotificationEvent(taskIcon
                                                , _researchSystem.ResearchHelper.NotificationResearchCompleted.Id
                                                , taskTitle);
                    break;

                case TaskTerminationReason.TaskCancelled:
                    notification = new NotificationEvent(taskIcon
                                                , _researchSystem.ResearchHelper.NotificationResearchCancelled.Id
                                                , taskTitle);
                    break;

                // Any other reason throws, so callers must pass only completed or cancelled.
                default:
                    throw new ArgumentOutOfRangeException("taskTerminationReason", taskTerminationReason, null);
            }

            return notification;
        }
    }
}
