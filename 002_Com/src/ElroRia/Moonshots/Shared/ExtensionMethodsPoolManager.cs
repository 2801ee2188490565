using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Pools of instances of a prefab: prefab.GetPoolObject() hands out a free instance, or a new
	/// one when none is free; instance.Recycle() (ExtensionMethodsPoolComponent) hands it back.
	/// </summary>
	public static class ExtensionMethodsPoolManager
	{
		private static readonly Dictionary<GameObject, Stack<GameObject>> FreeInstances = new Dictionary<GameObject, Stack<GameObject>>();
		private static readonly Dictionary<GameObject, GameObject> PrefabOfInstance = new Dictionary<GameObject, GameObject>();

		/// <summary>
		/// Makes the prefab's pool; with createNow its first size instances are made at once,
		/// inactive.
		/// </summary>
		public static void CreatePool(GameObject prefab, int size, bool createNow)
		{
			var free = GetFreeInstances(prefab);
			if (!createNow)
			{
				return;
			}

			for (int i = free.Count; i < size; i++)
			{
				var instance = Instantiate(prefab);
				instance.SetActive(false);
				free.Push(instance);
			}
		}

		public static GameObject GetPoolObject(this GameObject prefab)
		{
			var free = GetFreeInstances(prefab);
			while (free.Count > 0)
			{
				var instance = free.Pop();
				// One destroyed while it was in the pool is passed over.
				if (instance != null)
				{
					instance.SetActive(true);
					return instance;
				}
			}

			return Instantiate(prefab);
		}

		/// <summary>
		/// Puts an instance that came from a pool back into it, inactive; false for any other
		/// object.
		/// </summary>
		internal static bool Return(GameObject instance)
		{
			GameObject prefab;
			if (!PrefabOfInstance.TryGetValue(instance, out prefab))
			{
				return false;
			}

			instance.SetActive(false);
			GetFreeInstances(prefab).Push(instance);
			return true;
		}

		private static Stack<GameObject> GetFreeInstances(GameObject prefab)
		{
			Stack<GameObject> free;
			if (!FreeInstances.TryGetValue(prefab, out free))
			{
				free = new Stack<GameObject>();
				FreeInstances.Add(prefab, free);
			}
			return free;
		}

		private static GameObject Instantiate(GameObject prefab)
		{
			var instance = Object.Instantiate(prefab);
			PrefabOfInstance[instance] = prefab;
			return instance;
		}
	}
}
