// Stand-in for the Behavior Designer runtime's BehaviorManager component (BehaviorDesigner.Runtime):
// ticks the running trees every frame, every UpdateIntervalSeconds, or only when Tick is called.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// Ticks a copy of the tree list, so a tree may leave during a tick; the seconds counter resets
	/// to zero, dropping any overshoot.
	/// </summary>
	public enum UpdateIntervalType
	{
		EveryFrame,
		SpecifySeconds,
		Manual
	}

	public class BehaviorManager : MonoBehaviour
	{
		private static BehaviorManager _current;

		private readonly List<BehaviorTree> _trees = new List<BehaviorTree>();
		private float _secondsSinceTick;

		public UpdateIntervalType UpdateInterval = UpdateIntervalType.EveryFrame;
		public float UpdateIntervalSeconds;

		/// <summary>Ticks every running tree once.</summary>
		public void Tick()
		{
			foreach (BehaviorTree tree in _trees.ToArray())
			{
				tree.Tick();
			}
		}

		internal static BehaviorManager GetOrCreate()
		{
			if (_current == null)
			{
				_current = new GameObject("BehaviorManager").AddComponent<BehaviorManager>();
			}

			return _current;
		}

		internal void Add(BehaviorTree tree)
		{
			_trees.Add(tree);
		}

		internal void Remove(BehaviorTree tree)
		{
			_trees.Remove(tree);
		}

		private void Awake()
		{
			_current = this;
		}

		private void OnDestroy()
		{
			if (_current == this)
			{
				_current = null;
			}
		}

		private void Update()
		{
			if (UpdateInterval == UpdateIntervalType.EveryFrame)
			{
				Tick();
			}
			else if (UpdateInterval == UpdateIntervalType.SpecifySeconds)
			{
				_secondsSinceTick += Time.deltaTime;
				if (_secondsSinceTick >= UpdateIntervalSeconds)
				{
					_secondsSinceTick = 0;
					Tick();
				}
			}
		}
	}
}
