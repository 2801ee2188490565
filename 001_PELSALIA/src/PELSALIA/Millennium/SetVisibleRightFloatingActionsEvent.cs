/*
 * Game event holding one visibility flag. Set stores it and returns the same instance for
 * chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class SetVisibleRightFloatingActionsEvent : GameEvent
	{
        public bool Visible { get; private set; }

		public SetVisibleRightFloatingActionsEvent Set(bool visible)
		{
			this.Visible = visible;
			return this;
		}
	}
}
