/*
 * Builds the notification shown when a combat-asset task ends. The text is built from the task's
 * localized name, the icon the combat-asset system returns for the task's item id, and the task's
 * active amount. The notification ids come from the combat-asset system it was given. So the same
 * builder yields trap ids with TrapsSystem and other ids with other combat-asset systems.
 * Completion and cancellation each have their own builder; any other termination reason throws.
 */
using System;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Combat
{
    public class CombatAssetTaskTerminationNotificationBuilder : ITaskTerminationNotificationBuilder
    {
        private readonly ILocalizationSystem _localizationSystem;
        private readonly CombatAssetSystem _combatAssetSystem;
        
        public CombatAssetTaskTerminationNotificationBuilder (ILocalizationSystem localizationSystem, CombatAssetSystem combatAssetSystem)
        {
            _localizationSystem = localizationSystem;
            _combatAssetSystem = combatAssetSystem;
        }

        public NotificationEvent Build(ITask task, TaskTerminationReason taskTerminationReason)
        {
            var combatAssetName = _localizationSystem.Text(task.Name);
            // A task that is not a CombatAssetTrainingTask reports a count of 0 rather than
            // failing.
            long producedCount = (task as CombatAssetTrainingTask)?.ActiveAmount ?? 0L;
            var icon = _combatAssetSystem.GetIcon(task.WodItemId);

            switch (taskTerminationReason)
            {
                case TaskTerminationReason.TaskCompleted:
                    return BuildCompleteNotification(icon, producedCount, combatAssetName);
                case TaskTerminationReason.TaskCancelled:
                    return BuildCancelledNotification(icon, producedCount, combatAssetName);
                default:
                    // Reasons other than completion and cancellation are not supported and raise
                    // ArgumentOutOfRangeException, carrying the value that was received.
                    throw new ArgumentOutOfRangeException(nameof(taskTerminationReason), taskTerminationReason, null);
            }
        }

        private NotificationEvent BuildCompleteNotification(string icon, long producedCount, string combatAssetName)
        {
            // The completion notification carries the produced count and the asset name as extra
            // arguments after the notification id.
            return new NotificationEvent(icon, _combatAssetSystem.CombatAssetProductionCompleteNotification.Id, producedCount, combatAssetName);
        }

        private NotificationEvent BuildCancelledNotification(string icon, long producedCount, string combatAssetName)
        {
            // The cancellation notification is built from the icon and the cancelled notification
            // id only.
            return new NotificationEvent(icon, _combatAssetSystem.CombatAssetProductionCancelledNotification.Id);
        }
    }
}
