namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the dialog manager for a dialog, like OpenDialog, sent by guidance and assistance rather than by the player.
    /// </summary>
    public class OpenSneakyDialog : WidgetEvent
    {
        public object Model { get; private set; }

        public bool Stackable { get; private set; }

        public OpenSneakyDialog Set(string widgetId, object model, bool stackable = false)
        {
            Set(widgetId);
            Model = model;
            Stackable = stackable;
            return this;
        }
    }
}
