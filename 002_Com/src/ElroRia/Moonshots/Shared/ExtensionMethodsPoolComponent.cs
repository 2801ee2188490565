using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public static class ExtensionMethodsPoolComponent
	{
		/// <summary>
		/// Hands a pooled instance back to its pool; an object that came from no pool is destroyed.
		/// </summary>
		public static void Recycle(this GameObject instance)
		{
			if (!ExtensionMethodsPoolManager.Return(instance))
			{
				Object.Destroy(instance);
			}
		}
	}
}
