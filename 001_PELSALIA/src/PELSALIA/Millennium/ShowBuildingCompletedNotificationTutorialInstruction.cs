/*
 * Shows a building-complete notification for a building chosen in the asset: the building system
 * supplies the icon, the notification id and the localized name, which are packed into one
 * NotificationEvent before the instruction ends.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Notifications;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ShowBuildingNotification")]
    public class ShowBuildingCompletedNotificationTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private WodIdAsset BuildingWodId;

        public override void Begin()
        {
            var system = Systems.Get<MillenniumBuildingSystem>();

            // The icon and the name are both looked up by the same building id.
            var notificationEvent = new NotificationEvent(system.GetIcon(BuildingWodId.Id),
                system.Helper.NotificationBuildingConstruction.Id, system.GetLocalizedName(BuildingWodId.Id));
            EventsManager.SendEvent(notificationEvent);

            End();
        }
    }
}
