// Engine stand-in: UnityEngine.Animator: no curve runs; it keeps the parameters set on it and the
// state asked for, so the game's reads see its writes. Of its controller, a view's data names the
// states whose clips carry animation events:
//   { "type": "UnityEngine.Animator", "fields": { "states": [ { "name": "Intro", "trigger": "",
//     "events": [ { "time": 0.5, "functionName": "CallAnimationEvent", "intParameter": 0 } ] } ] } }
// The first state plays when the animator's object becomes active (the default state); a state
// also plays on Play(its name) or SetTrigger(its trigger) (a transition from any state). As frames
// pass, after the scripts' Update, the played state's events whose time is reached (one of 0 at the
// first frame) call their method on the scripts of the animator's object, with the parameter of the
// method's type (float, int or enum, string, Object, AnimationEvent), as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		[Serializable]
		public class State
		{
			public string name;
			public string trigger;
			public AnimationEvent[] events;
		}

		static readonly List<Animator> _playing = new List<Animator>();

		[SerializeField] State[] states;

		readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
		readonly HashSet<int> _triggers = new HashSet<int>();
		State _state;
		/// <summary>Seconds into the played state; -1 before its first frame.</summary>
		float _stateTime;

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
		public void SetTrigger(int id)
		{
			State next = Array.Find(states ?? new State[0], s => !string.IsNullOrEmpty(s.trigger) && StringToHash(s.trigger) == id);
			if (next != null)
				Play(next.name);
			else
				_triggers.Add(id);
		}
		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
		public void ResetTrigger(int id) => _triggers.Remove(id);

		public void SetBool(string name, bool value) => _parameters[StringToHash(name)] = value;
		public void SetBool(int id, bool value) => _parameters[id] = value;

		public void SetInteger(string name, int value) => _parameters[StringToHash(name)] = value;
		public void SetInteger(int id, int value) => _parameters[id] = value;

		public void Play(string stateName) => Play(StringToHash(stateName));
		public void Play(string stateName, int layer) => Play(StringToHash(stateName));
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName));
		public void Play(int stateNameHash, int layer) => Play(stateNameHash);
		public void Play(int stateNameHash, int layer, float normalizedTime) => Play(stateNameHash);
		public void Play(int stateNameHash)
		{
			currentStateHash = stateNameHash;
			_state = Array.Find(states ?? new State[0], s => StringToHash(s.name) == stateNameHash);
			_stateTime = -1f;
			if (_state != null && !_playing.Contains(this))
				_playing.Add(this);
		}

		public void StopPlayback() => speed = 0f;

		/// <summary>Its object has become active: the default state plays.</summary>
		internal void Enable()
		{
			if (states != null && states.Length > 0)
				Play(states[0].name);
		}

		/// <summary>The frame's animation step: each played state advances and fires the events it reaches.</summary>
		internal static void Step(float deltaTime)
		{
			foreach (var animator in _playing.ToArray())
			{
				State state = animator._state;
				if (animator._destroyed || !animator.isActiveAndEnabled || state == null)
				{
					_playing.Remove(animator);
					continue;
				}
				float from = animator._stateTime;
				animator._stateTime = Math.Max(from, 0f) + deltaTime * animator.speed;
				foreach (var e in state.events)
					if (e.time > from && e.time <= animator._stateTime && animator._state == state)
						animator.Fire(e);
			}
		}

		void Fire(AnimationEvent e)
		{
			foreach (var c in _go._components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb._destroyed || !(Messages.Find(mb.GetType(), e.functionName, true) is MethodInfo m))
					continue;
				var parameters = m.GetParameters();
				object arg = null;
				if (parameters.Length == 1)
				{
					var t = parameters[0].ParameterType;
					arg = t == typeof(float) ? e.floatParameter : t == typeof(int) ? e.intParameter : t.IsEnum ? Enum.ToObject(t, e.intParameter)
						: t == typeof(string) ? e.stringParameter : t == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				}
				try
				{
					m.Invoke(mb, parameters.Length == 1 ? new[] { arg } : null);
				}
				catch (TargetInvocationException x)
				{
					Debug.LogException(x.InnerException ?? x);
				}
			}
		}
	}

	/// <summary>An event of an animation clip: at its time, the method named is called with a parameter.</summary>
	[Serializable]
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public float floatParameter;
		public int intParameter;
		public string stringParameter;
		public Object objectReferenceParameter;
	}
}
