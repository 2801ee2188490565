using System;
using PELSALIA.MoonshotsShared;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The tweener the older widgets hold: it plays its tweeners together, forwards to show and
	/// backwards to hide.
	/// </summary>
	public class Tweener : PlayableGroup
	{
		/// <summary>
		/// Stops where it stands and calls onComplete at once.
		/// </summary>
		public PlayableMoonshots Stop(Action onComplete)
		{
			Stop();
			if (onComplete != null) onComplete();
			return this;
		}
	}
}
