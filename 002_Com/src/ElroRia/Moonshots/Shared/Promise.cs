using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A result that comes later: it is resolved or rejected once, and the callbacks chained with
	/// Then run in the order they were added, at once if it has already settled. Then returns a new
	/// promise that settles when the callback has run; a rejection passes down the chain to the
	/// Thens with a failCallback, each of which runs it and passes the rejection on. An exception
	/// thrown by a callback is logged and rejects the promise that Then returned.
	/// </summary>
	public class Promise : IPromise, IRejectable
	{
		private List<KeyValuePair<Action, Action<Exception>>> _handlers = new List<KeyValuePair<Action, Action<Exception>>>();
		private Exception _exception;

		public Statuses State { get; private set; }

		public void Resolve()
		{
			if (State != Statuses.Pending)
			{
				return;
			}

			State = Statuses.Resolved;
			var handlers = _handlers;
			_handlers = null;
			for (int i = 0; i < handlers.Count; i++)
			{
				handlers[i].Key();
			}
		}

		public void Reject(Exception ex)
		{
			if (State != Statuses.Pending)
			{
				return;
			}

			_exception = ex;
			State = Statuses.Rejected;
			var handlers = _handlers;
			_handlers = null;
			for (int i = 0; i < handlers.Count; i++)
			{
				handlers[i].Value(ex);
			}
		}

		public IPromise Then(Action successCallback, Action<Exception> failCallback = null)
		{
			var result = new Promise();
			Handle(result, () =>
			{
				if (successCallback != null)
				{
					successCallback();
				}
				result.Resolve();
			}, failCallback);
			return result;
		}

		public IPromise Then(Func<IPromise> successCallback, Action<Exception> failCallback = null)
		{
			var result = new Promise();
			Handle(result, () => successCallback().Then(result.Resolve, result.Reject), failCallback);
			return result;
		}

		public IPromise<T> Then<T>(Func<IPromise<T>> successCallback, Action<Exception> failCallback = null)
		{
			var result = new Promise<T>();
			Handle(result, () => successCallback().Then(result.Resolve, result.Reject), failCallback);
			return result;
		}

		public IPromise ThenAll(params IPromise[] promises)
		{
			return Then(() => All(promises));
		}

		public IPromise ThenSequence(params Func<IPromise>[] actions)
		{
			return Then(() => Sequence(actions));
		}

		/// <summary>
		/// Runs onResolved or onRejected once this promise settles; an exception from either
		/// rejects result.
		/// </summary>
		protected void Done(Action onResolved, Action<Exception> onRejected)
		{
			if (State == Statuses.Pending)
			{
				_handlers.Add(new KeyValuePair<Action, Action<Exception>>(onResolved, onRejected));
			}
			else if (State == Statuses.Resolved)
			{
				onResolved();
			}
			else
			{
				onRejected(_exception);
			}
		}

		/// <summary>
		/// The common part of the Thens: onResolved runs on success, a rejection goes to
		/// failCallback, if any, and on to result.
		/// </summary>
		protected void Handle(IRejectable result, Action onResolved, Action<Exception> failCallback)
		{
			Done(() =>
			{
				try
				{
					onResolved();
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogException(ex);
					result.Reject(ex);
				}
			}, ex =>
			{
				try
				{
					if (failCallback != null)
					{
						failCallback(ex);
					}
					result.Reject(ex);
				}
				catch (Exception handlerException)
				{
					UnityEngine.Debug.LogException(handlerException);
					result.Reject(handlerException);
				}
			});
		}

		public static IPromise Resolved()
		{
			var promise = new Promise();
			promise.Resolve();
			return promise;
		}

		public static IPromise Rejected(Exception ex)
		{
			var promise = new Promise();
			promise.Reject(ex);
			return promise;
		}

		/// <summary>
		/// Resolves when every promise has resolved, rejects with the first rejection.
		/// </summary>
		public static IPromise All(params IPromise[] promises)
		{
			return All((IEnumerable<IPromise>)promises);
		}

		public static IPromise All(IEnumerable<IPromise> promises)
		{
			var result = new Promise();
			var all = new List<IPromise>(promises);
			int remaining = all.Count;
			if (remaining == 0)
			{
				result.Resolve();
				return result;
			}

			for (int i = 0; i < all.Count; i++)
			{
				all[i].Then(() =>
				{
					remaining--;
					if (remaining == 0)
					{
						result.Resolve();
					}
				}, result.Reject);
			}

			return result;
		}

		/// <summary>
		/// Starts each action when the promise of the one before has resolved; resolves after the
		/// last, rejects with the first rejection and starts no more.
		/// </summary>
		public static IPromise Sequence(params Func<IPromise>[] actions)
		{
			return Sequence((IEnumerable<Func<IPromise>>)actions);
		}

		public static IPromise Sequence(IEnumerable<Func<IPromise>> actions, Action<Exception> failCallback = null)
		{
			IPromise chain = Resolved();
			foreach (var action in actions)
			{
				chain = chain.Then(action);
			}

			return failCallback == null ? chain : chain.Then(() => { }, failCallback);
		}
	}
}
