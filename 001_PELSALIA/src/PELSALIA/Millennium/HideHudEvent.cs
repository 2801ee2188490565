/*
 * Game event carrying an animate flag and a completion callback. Set takes the callback first and
 * then the flag, storing both and returning the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class HideHudEvent : GameEvent
	{
		public bool Animate { get; private set; }

		public System.Action OnComplete { get; private set; }

		public HideHudEvent Set(System.Action onComplete, bool animate)
		{
			this.Animate = animate;
			this.OnComplete = onComplete;
			return this;
		}
	}
}
