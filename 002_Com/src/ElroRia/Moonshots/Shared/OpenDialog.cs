namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the dialog manager to load the dialog with the given id and model.
    /// </summary>
    public class OpenDialog : WidgetEvent
    {
        public object Model { get; private set; }

        public bool Stackable { get; private set; }

        public OpenDialog Set(string widgetId, object model, bool stackable = false)
        {
            Set(widgetId);
            Model = model;
            Stackable = stackable;
            return this;
        }
    }
}
