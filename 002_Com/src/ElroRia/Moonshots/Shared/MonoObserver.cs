using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A behaviour that observes one observable at a time and hands its changes to a callback.
	/// </summary>
	public class MonoObserver<T> : MonoBehaviour, IObserver<T> where T : IObservable<T>
	{
		private T _observed;
		private System.Action<T> _onChanged;

		protected void StartObserving(T observable, System.Action<T> onChanged)
		{
			StopObserving();
			_observed = observable;
			_onChanged = onChanged;
			_observed.AddObserver(this);
		}

		protected void StopObserving()
		{
			if (_observed != null)
			{
				_observed.RemoveObserver(this);
			}
			_observed = default(T);
			_onChanged = null;
		}

		public void OnObservableChanged(T observedObject)
		{
			if (_onChanged != null)
			{
				_onChanged(observedObject);
			}
		}

		protected virtual void OnDestroy()
		{
			StopObserving();
		}
	}
}
