namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when a dialog's show animation has ended.
    /// </summary>
    public class DialogOpened : GameEvent
    {
        public Widget Widget { get; private set; }

        public DialogOpened Set(Widget dialog)
        {
            Widget = dialog;
            return this;
        }
    }
}
