/*
 * Carries one horizontal scroll amount; Set fills it and returns the same instance, so the call
 * can be chained.
 */
using ElroRia.Moonshots.Shared;

public class ScrollCanvasHorizontalEvent : GameEvent
{
    public float ScrollAmount { get; private set; }

    public ScrollCanvasHorizontalEvent Set(float scrollAmount)
    {
        ScrollAmount = scrollAmount;
        return this;
    }
}
