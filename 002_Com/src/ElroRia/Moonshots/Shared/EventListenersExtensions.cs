namespace ElroRia.Moonshots.Shared
{
	public static class EventListenersExtensions
	{
		public static EventListeners Listeners(this object owner)
		{
			return new EventListeners(owner);
		}
	}
}
