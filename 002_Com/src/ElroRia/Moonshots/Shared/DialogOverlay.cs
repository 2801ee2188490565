/*
 * Forwards a pointer release on the dialog backdrop as an OverlayClicked event with no payload.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElroRia.Moonshots.Shared
{
    public class DialogOverlay : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            EventsManager.SendEvent<OverlayClicked>(null);
        }
    }
}
