/*
 * Shows a unit-training-complete notification: the units system supplies the unit's localized name
 * and icon plus the notification id, and the Quantity set in the asset is passed along with them
 * before the instruction ends.
 */
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ShowUnitTrainingNotification")]
    public class ShowUnitTrainingCompleteNotificationTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private WodIdAsset UnitWodId;
        [SerializeField] private int Quantity;

        public override void Begin()
        {
            var unitSystem = Systems.Get<UnitsSystem>();

            var unitName = unitSystem.GetLocalizedName(UnitWodId.Id);
            var unitIcon = unitSystem.GetIcon(UnitWodId.Id);

            // The argument order is icon, notification id, quantity, then name.
            var notificationEvent = new NotificationEvent(unitIcon, unitSystem.NotificationUnitsTrainingComplete.Id,
                Quantity, unitName);
            EventsManager.SendEvent(notificationEvent);

            End();
        }
    }
}
