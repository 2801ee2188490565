using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Base of the framework's and the game's behaviours.
	/// </summary>
	public class MoonshotsMonoBehaviour : MonoBehaviour
	{
	}
}
