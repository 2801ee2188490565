using PELSALIA.MoonshotsShared;

using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Base interface to the Promise API, see Promise for details.
	/// </summary>
	public interface IPromise : IPromiseStatus
    {
		/// <summary>
		/// Main callback, will always be invoked, either with no parameters, or with a exception if something went wrong.
		/// Will invoke the failCallback callback.
        /// Both callbacks are optional.
		/// </summary>
		IPromise Then(Action successCallback, Action<Exception> failCallback = null);

        /// <summary>
        /// Main callback, will always be invoked, either with no parameters, or with a exception if something went wrong.
        /// Will invoke the failCallback callback.
        /// Both callbacks are optional.
        /// </summary>
        IPromise Then(Func<IPromise> successCallback, Action<Exception> failCallback = null);

        /// <summary>
        /// Main callback, will always be invoked, either with no parameters, or with a exception if something went wrong.
        /// Will invoke the failCallback callback.
        /// Both callbacks are optional.
        /// </summary>
        IPromise<T> Then<T>(Func<IPromise<T>> successCallback, Action<Exception> failCallback = null);

        /// <summary>
		/// Helper callback that maps to <code>PromiseHelper.All(IPromise)</code>
		/// </summary>
		IPromise ThenAll(params IPromise[] promises);

		/// <summary>
		/// Helper callback that maps to <code>PromiseHelper.Sequence(params Func&lt;Promise&gt;[] actions)</code>
		/// </summary>
		IPromise ThenSequence(params Func<IPromise>[] actions);
	}

	/// <summary>
	/// Promise API for chained promises, see Promise for details.
	/// </summary>
	public interface IPromise<T> : IPromise
    {
		/// <summary>
		/// Main callback with a type T parameter. It will always be invoked with type T,
		/// (null or empty if no result is expected), or a exception will be thrown.
		/// </summary>
		IPromise<T> Then(Action<T> successCallback, Action<Exception> failCallback = null);
	}
}
