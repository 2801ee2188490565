namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the dialog manager to open its generic dialog with the parameters.
    /// </summary>
    public class OpenGenericDialog : GameEvent
    {
        public object Model { get; private set; }

        public OpenGenericDialog(GenericDialogParameters parameters)
        {
            Model = parameters;
        }
    }
}
