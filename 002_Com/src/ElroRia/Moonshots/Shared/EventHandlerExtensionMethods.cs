namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// owner.Listeners() gives the event listeners an object adds, so it can remove them all at once.
	/// </summary>
	public static class EventHandlerExtensionMethods
	{
		public static EventListeners Listeners(this object owner)
		{
			return new EventListeners(owner);
		}

		public static void RemoveAll(EventListeners listeners)
		{
			listeners.RemoveAll();
		}
	}
}
