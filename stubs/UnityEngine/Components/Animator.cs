// Engine stand-in: UnityEngine.Animator: no animation runs; it keeps the parameters set on it
// and the state asked for, so the game's reads see its writes.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
		readonly HashSet<int> _triggers = new HashSet<int>();

		/// <summary>Ready once its object is active in the scene.</summary>
		public bool isInitialized => gameObject != null && gameObject._inWorld && gameObject.activeInHierarchy;

		public int currentStateHash { get; private set; }

		public float speed { get; set; } = 1f;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name)
					h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void SetTrigger(string name) => SetTrigger(StringToHash(name));
		public void SetTrigger(int id) => _triggers.Add(id);
		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
		public void ResetTrigger(int id) => _triggers.Remove(id);

		public void SetBool(string name, bool value) => _parameters[StringToHash(name)] = value;
		public void SetBool(int id, bool value) => _parameters[id] = value;

		public void SetInteger(string name, int value) => _parameters[StringToHash(name)] = value;
		public void SetInteger(int id, int value) => _parameters[id] = value;

		public void Play(string stateName) => Play(StringToHash(stateName));
		public void Play(string stateName, int layer) => Play(StringToHash(stateName));
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName));
		public void Play(int stateNameHash) => currentStateHash = stateNameHash;
		public void Play(int stateNameHash, int layer) => currentStateHash = stateNameHash;
		public void Play(int stateNameHash, int layer, float normalizedTime) => currentStateHash = stateNameHash;

		public void StopPlayback() => speed = 0f;
	}
}
