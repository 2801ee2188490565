/*
 * Receives the observable of type T when it reports a change.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IObserver<T> where T : IObservable<T>
    {
        void OnObservableChanged(T observedObject);
    }
}
