/*
 * Game event holding a visibility flag. Set stores it and returns the same instance, so the call
 * can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ChangeHudFooterVisibilityEvent : GameEvent
	{
		public bool IsVisible	{ get; private set; }

		public ChangeHudFooterVisibilityEvent Set(bool isVisible)
		{
			this.IsVisible = isVisible;
			return this;
		}
	}
}
