/*
 * Carries a float horizontal scroll amount; Set stores it and returns the same instance for inline
 * sending.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ScrollCanvasHorizontalEvent : GameEvent
    {
        public float ScrollAmount { get; private set; }

        public ScrollCanvasHorizontalEvent Set(float scrollAmount)
        {
            ScrollAmount = scrollAmount;
            return this;
        }
    }
}
