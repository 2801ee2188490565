/*
 * Adds and removes Action<T> callbacks to run on initialization.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IOnInitializedCaller<T>
    {
        void AddOnInitializedCallback(Action<T> callback);

        void RemoveOnInitializedCallback(Action<T> callback);
    }
}
