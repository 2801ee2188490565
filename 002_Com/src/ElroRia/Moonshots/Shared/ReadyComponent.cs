using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Announces its object as ready in the ReadySystem while it is enabled.
	/// </summary>
	public class ReadyComponent<T> : MonoBehaviour where T : ReadyComponent<T>
	{
		protected virtual void OnEnable()
		{
			var readySystem = Systems.Get<ReadySystem>();
			if (readySystem != null)
			{
				readySystem.AddReady((T)this);
			}
		}

		protected virtual void OnDisable()
		{
			var readySystem = Systems.Get<ReadySystem>();
			if (readySystem != null)
			{
				readySystem.RemoveReady((T)this);
			}
		}
	}
}
