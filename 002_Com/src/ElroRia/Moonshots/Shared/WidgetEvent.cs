namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Base of the events that address a widget by its id.
	/// </summary>
	public class WidgetEvent : GameEvent
	{
		public string WidgetId { get; private set; }

		public WidgetEvent Set(string widgetId)
		{
			WidgetId = widgetId;
			return this;
		}
	}
}
