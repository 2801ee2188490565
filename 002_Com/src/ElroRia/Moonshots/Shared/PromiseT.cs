using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A promise that resolves with a value, handed to the callbacks chained with Then.
	/// </summary>
	public class Promise<T> : Promise, IPromise<T>
	{
		private T _value;

		public void Resolve(T value)
		{
			if (State == Statuses.Pending)
			{
				_value = value;
			}
			Resolve();
		}

		/// <summary>
		/// The returned promise resolves with the same value once successCallback has run.
		/// </summary>
		public IPromise<T> Then(Action<T> successCallback, Action<Exception> failCallback = null)
		{
			var result = new Promise<T>();
			Handle(result, () =>
			{
				if (successCallback != null)
				{
					successCallback(_value);
				}
				result.Resolve(_value);
			}, failCallback);
			return result;
		}
	}
}
