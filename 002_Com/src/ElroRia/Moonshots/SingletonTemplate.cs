using UnityEngine;

namespace ElroRia.Moonshots
{
	/// <summary>
	/// A MonoBehaviour of which one instance lives at a time, reached through Instance. A second
	/// one destroys its GameObject on Awake; the first runs SingletonAwake.
	/// </summary>
	public class SingletonTemplate<T> : MonoBehaviour where T : SingletonTemplate<T>
	{
		public static T Instance { get; private set; }

		protected virtual void Awake()
		{
			if (Instance != null && Instance != this)
			{
				Destroy(gameObject);
				return;
			}

			Instance = (T)this;
			SingletonAwake();
		}

		protected virtual void SingletonAwake()
		{
		}
	}
}
