/*
 * Dialog button layouts; None is 0, so it is the default.
 */
namespace ElroRia.Moonshots.Shared
{
    public enum GenericDialogButtonConfig
    {
        None = 0,
        Ok = 1,
        OkCancel = 2
    }
}
