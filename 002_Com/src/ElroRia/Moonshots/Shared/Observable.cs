using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Keeps its observers and tells each of them when the subclass reports a change.
	/// </summary>
	public class Observable<T> : IObservable<T> where T : IObservable<T>
	{
		private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();

		public void AddObserver(IObserver<T> observer)
		{
			if (!_observers.Contains(observer))
			{
				_observers.Add(observer);
			}
		}

		public void RemoveObserver(IObserver<T> observer)
		{
			_observers.Remove(observer);
		}

		public void ClearObservers()
		{
			_observers.Clear();
		}

		protected void OnObservableChanged(T observedObject)
		{
			var observers = _observers.ToArray();
			for (int i = 0; i < observers.Length; i++)
			{
				observers[i].OnObservableChanged(observedObject);
			}
		}
	}
}
