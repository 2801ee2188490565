/*
 * Result states: None, Success, Failure and Running; None is 0, the default.
 */
namespace ElroRia.Moonshots.Shared
{
    public enum ReturnTypes
    {
        None,
        Success,
        Failure,
        Running,
    }
}
