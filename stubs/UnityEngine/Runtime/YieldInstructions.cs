// Engine stand-in: what a coroutine can yield (see Coroutines for how each is waited on).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _root;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _wait;
		internal int _yieldFrame;
		internal float _resumeAt;
		internal bool _done;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds) => _seconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A wait written by the game: it is run as a nested routine until keepWaiting is false.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext() => keepWaiting;

		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitUntil(Func<bool> predicate) => _predicate = predicate;
		public override bool keepWaiting => !_predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitWhile(Func<bool> predicate) => _predicate = predicate;
		public override bool keepWaiting => _predicate();
	}

	/// <summary>Work that finishes later (a load, a request); a coroutine that yields it resumes when it is done.</summary>
	public class AsyncOperation : YieldInstruction
	{
		bool _isDone;
		Action<AsyncOperation> _completed;

		public bool isDone => _isDone || CheckDone();

		public float progress => isDone ? 1f : 0f;

		public int priority { get; set; }

		public bool allowSceneActivation { get; set; } = true;

		public event Action<AsyncOperation> completed
		{
			add
			{
				if (isDone)
					value(this);
				else
					_completed += value;
			}
			remove => _completed -= value;
		}

		/// <summary>For operations that poll outside work (an HTTP request).</summary>
		internal virtual bool CheckDone() => false;

		internal void Complete()
		{
			if (_isDone)
				return;
			_isDone = true;
			var c = _completed;
			_completed = null;
			c?.Invoke(this);
		}
	}
}
