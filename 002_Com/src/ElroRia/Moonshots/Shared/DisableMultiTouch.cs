/*
 * Turns multi-touch input off globally when this component awakes.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public class DisableMultiTouch : MonoBehaviour
	{
		private void Awake()
		{
			Input.multiTouchEnabled = false;
		}
	}
}
