/*
 * Shows a notification identified only by its id, with no icon or text arguments, and ends
 * straight after sending it.
 */
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ShowNotification")]
    public class ShowNotificationTutorialInstruction : TutorialInstruction
    {
        /// <summary>
        /// Must be set in the asset; its Id selects which notification appears.
        /// </summary>
        [SerializeField] private WodIdAsset NotificationWodId;

        public override void Begin()
        {
            var notificationEvent =
                new NotificationEvent(NotificationWodId.Id);
            EventsManager.SendEvent(notificationEvent);

            End();
        }
    }
}
