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
			var result = new Promise();
			promise.Then(() =>
			{
				int remaining = frames;
				Action countFrame = null;
				countFrame = () =>
				{
					remaining--;
					if (remaining > 0)
					{
						return;
					}

					UpdatesManager.RemoveUpdate(countFrame);
					result.Resolve();
				};
				UpdatesManager.AddUpdate(countFrame);
			}, result.Reject);
			return result;
		}

		/// <summary>
		/// A promise that resolves the given number of seconds (game time) after this one has
		/// resolved, or rejects with it.
		/// </summary>
		public static IPromise WaitForSeconds(this IPromise promise, float seconds)
		{
			var result = new Promise();
			promise.Then(() =>
			{
				float end = UnityEngine.Time.time + seconds;
				Action wait = null;
				wait = () =>
				{
					if (UnityEngine.Time.time < end)
					{
						return;
					}

					UpdatesManager.RemoveUpdate(wait);
					result.Resolve();
				};
				UpdatesManager.AddUpdate(wait);
			}, result.Reject);
			return result;
		}
	}
}
