using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// When its GameObject is destroyed, the event listeners that the GameObject's components added
	/// through Listeners() go with it.
	/// </summary>
	public class EventHandler : MonoBehaviour
	{
		private void OnDestroy()
		{
			var components = GetComponents<Component>();
			for (int i = 0; i < components.Length; i++)
			{
				components[i].Listeners().RemoveAll();
			}
		}
	}
}
