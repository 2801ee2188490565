/*
 * Carries the direction of a horizontal canvas swipe; Set fills SwipedRight and returns the same
 * instance so it can be sent inline.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class SwipeCanvasHorizontalEvent : GameEvent
    {
        public bool SwipedRight { get; set; }

        public SwipeCanvasHorizontalEvent Set(bool swipedRight)
        {
            SwipedRight = swipedRight;
            return this;
        }
    }
}
