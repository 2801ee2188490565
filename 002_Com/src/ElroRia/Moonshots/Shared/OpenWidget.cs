namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks for the widget with the given id to be opened with the model.
    /// </summary>
    public class OpenWidget : WidgetEvent
    {
        public object Model { get; private set; }

        public OpenWidget Set(string widgetId, object model = null)
        {
            base.Set(widgetId);
            Model = model;
            return this;
        }
    }
}
