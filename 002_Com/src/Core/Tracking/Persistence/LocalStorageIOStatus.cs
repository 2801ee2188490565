/*
 * Outcome of a local storage IO operation; UNKNOWN is 0, the default.
 */
namespace Core.Tracking.Persistence
{
    internal enum LocalStorageIOStatus
    {
        UNKNOWN,
        OK,
        IO_ERROR
    }
}
