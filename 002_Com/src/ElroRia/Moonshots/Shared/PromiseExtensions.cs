using System;

namespace ElroRia.Moonshots.Shared
{
	public static class PromiseExtensions
	{
		/// <summary>
		/// A promise that resolves the given number of frames after this one has resolved (counted
		/// by the UpdatesManager's frame updates), or rejects with it.
		/// </summary>
		public static IPromise WaitFrames(this IPromise promise, int frames)
		{
			return ResolveAfter(promise, () =>
			{
				int remaining = frames;
				return () => --remaining <= 0;
			});
		}

		/// <summary>
		/// A promise that resolves the given number of seconds (game time) after this one has
		/// resolved, or rejects with it.
		/// </summary>
		public static IPromise WaitForSeconds(this IPromise promise, float seconds)
		{
			return ResolveAfter(promise, () =>
			{
				float end = UnityEngine.Time.time + seconds;
				return () => UnityEngine.Time.time >= end;
			});
		}

		/// <summary>
		/// Once the promise has resolved, startWaiting gives the condition that is checked on each
		/// frame update; the result resolves on the first update where it holds.
		/// </summary>
		private static IPromise ResolveAfter(IPromise promise, Func<Func<bool>> startWaiting)
		{
			var result = new Promise();
			promise.Then(() =>
			{
				Func<bool> done = startWaiting();
				Action check = null;
				check = () =>
				{
					if (!done())
					{
						return;
					}

					UpdatesManager.RemoveUpdate(check);
					result.Resolve();
				};
				UpdatesManager.AddUpdate(check);
			}, result.Reject);
			return result;
		}
	}
}
