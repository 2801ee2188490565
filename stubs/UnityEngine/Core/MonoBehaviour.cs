// Engine stand-in: UnityEngine.MonoBehaviour: a script component. Its message methods (Awake,
// OnEnable, Start, Update, ...) are found by name and called by the frame loop (World); it runs
// coroutines and delayed calls by name (Invoke) on the frame clock.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _onEnableCalled, _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (_go == null || !_go.activeInHierarchy || _destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);

		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);

		public void StopAllCoroutines() => Coroutines.StopAll(this);

		public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time);

		public void CancelInvoke() => Invokes.Cancel(this, null);

		public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);

		public bool IsInvoking() => Invokes.IsInvoking(this, null);

		public bool IsInvoking(string methodName) => Invokes.IsInvoking(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
