/*
 * Observable with add, remove and clear of observers; T must be its own observable type.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IObservable<T> where T : IObservable<T>
    {
        void AddObserver(IObserver<T> observer);

        void RemoveObserver(IObserver<T> observer);

        void ClearObservers();
    }
}
