/*
 * Base asset for balancing configuration, giving a version string and a lookup of an item by id in
 * a list.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;
	using System.Collections.Generic;

	public abstract class BalancingData : ScriptableObject
	{
		public abstract string Version { get; }
		public abstract T GetItem<T>(IList<T> items, int id) where T : class, IItemWod;
	}
}
