// Engine stand-in: what a coroutine can yield (see Coroutines for how each is waited on).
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

	/// <summary>A wait written by the game: it is run as a nested routine until keepWaiting is false.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext() => keepWaiting;

		public virtual void Reset() { }
	}

	/// <summary>Work that finishes later (a load, a request); a coroutine that yields it resumes when it is done.</summary>
	public class AsyncOperation : YieldInstruction
	{
		bool _isDone;

		public bool isDone => _isDone || CheckDone();

		/// <summary>For operations that poll outside work (an HTTP request).</summary>
		internal virtual bool CheckDone() => false;

		internal void Complete() => _isDone = true;

	}
}
