using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Base of the framework's and the game's behaviours.
	/// </summary>
	public class MoonshotsMonoBehaviour : MonoBehaviour
	{
		/// <summary>
		/// The event listeners this behaviour adds (this.Listeners()), for subclasses that call it bare.
		/// </summary>
		protected EventListeners Listeners()
		{
			return EventHandlerExtensionMethods.Listeners(this);
		}
	}
}
