namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when a dialog's hide animation has ended, before its owner is told.
    /// </summary>
    public class DialogClosed : GameEvent
    {
        public Widget Dialog { get; private set; }

        public DialogClosed Set(Widget dialog)
        {
            Dialog = dialog;
            return this;
        }
    }
}
