/*
 * Builds the notification shown when a building task ends. It takes the building id from the task,
 * looks up the building's level, localized name and icon, and picks a notification id according to
 * the termination reason. Completion produces a construction or upgrade notification, cancellation
 * produces a cancelled notification, and any other reason throws.
 */
using System;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Buildings
{
    public class BuildingTaskTerminationNotificationBuilder : ITaskTerminationNotificationBuilder
    {
        private readonly MillenniumBuildingSystem _buildingSystem;

        public BuildingTaskTerminationNotificationBuilder(MillenniumBuildingSystem buildingSystem)
        {
            _buildingSystem = buildingSystem;
        }

        public NotificationEvent Build(ITask task, TaskTerminationReason taskTerminationReason)
        {
            int buildingId = task.WodItemId;
            int level = _buildingSystem.GetLevel(buildingId);
            string buildingName = _buildingSystem.GetLocalizedName(buildingId);
            string buildingIcon = _buildingSystem.GetIcon(buildingId);

            BuildingSystemHelper helper = _buildingSystem.Helper;

            switch (taskTerminationReason)
            {
                case TaskTerminationReason.TaskCompleted:
                    // The level read here decides the notification: level 1 produces the
                    // construction notification, while level 2 or higher produces the upgrade
                    // notification.
                    int notificationId = level > 1
                        ? helper.NotificationBuildingUpgrade.Id
                        : helper.NotificationBuildingConstruction.Id;
                    return new NotificationEvent(buildingIcon, notificationId, buildingName);
                case TaskTerminationReason.TaskCancelled:
                    return new NotificationEvent(buildingIcon, helper.NotificationBuildingCancelled.Id,
                        buildingName);
                default:
                    // Any termination reason other than completed or cancelled is rejected with an
                    // exception instead of a notification.
                    throw new ArgumentOutOfRangeException("taskTerminationReason", taskTerminationReason, null);
            }
        }
    }
}
