// Engine stand-in: the coroutine scheduler. A coroutine runs to its first yield at once, then is
// resumed by the frame loop: after Update for null, WaitForSeconds (on Time.time), a finished
// AsyncOperation or Coroutine; at the end of the frame for WaitForEndOfFrame. A yielded
// IEnumerator (also a CustomYieldInstruction or WWW) runs nested. Coroutines stop with their
// object's deactivation or destruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	static class Coroutines
	{
		static readonly List<Coroutine> _running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { _owner = owner, _root = routine };
			c._stack.Push(routine);
			_running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Coroutine c)
		{
			if (c != null && c._owner == owner)
				Finish(c);
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in _running.ToArray())
				if (c._owner == owner && c._root == routine)
					Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var c in _running.ToArray())
				if (c._owner == owner)
					Finish(c);
		}

		internal static void Clear()
		{
			foreach (var c in _running.ToArray())
				Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c._done = true;
			c._stack.Clear();
			_running.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			while (!c._done)
			{
				if (c._stack.Count == 0)
				{
					Finish(c);
					return;
				}
				var top = c._stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c._done)
					return;
				if (!more)
				{
					c._stack.Pop();
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested)
				{
					c._stack.Push(nested);
					continue;
				}
				c._wait = y;
				c._yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w)
					c._resumeAt = Time.time + w._seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c._wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || Time.frameCount <= c._yieldFrame)
				return false;
			switch (c._wait)
			{
				case WaitForSeconds _:
					return Time.time >= c._resumeAt;
				case AsyncOperation op:
					return op.isDone;
				case Coroutine other:
					return other._done;
				default:
					return true;
			}
		}

		/// <summary>Resumes every coroutine whose wait is over.</summary>
		internal static void Step(bool endOfFrame)
		{
			foreach (var c in _running.ToArray())
			{
				if (c._done || !Ready(c, endOfFrame))
					continue;
				if (c._owner == null || c._owner._destroyed)
				{
					Finish(c);
					continue;
				}
				c._wait = null;
				Advance(c);
			}
		}
	}
}
