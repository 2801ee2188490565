using System;
using UnityEngine.EventSystems;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The chat footer's button: a click opens the chat, a horizontal swipe over it changes the
    /// channel (true: swiped to the right).
    /// </summary>
    public class ChatSwipeButton : ExpandingButton, IBeginDragHandler, IEndDragHandler
    {
        public Action<bool> OnChangeChannel;

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            float distance = eventData.position.x - eventData.pressPosition.x;
            if (distance != 0f && OnChangeChannel != null)
                OnChangeChannel(distance > 0f);
        }
    }
}
