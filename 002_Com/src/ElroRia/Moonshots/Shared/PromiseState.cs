namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The older name of a promise's states, compared with IPromiseStatus.State.
	/// </summary>
	public static class PromiseState
	{
		public const Statuses Pending = Statuses.Pending;
	}
}
