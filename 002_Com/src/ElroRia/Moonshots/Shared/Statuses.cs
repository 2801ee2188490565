/*
 * Promise states with explicit values; Pending is 0, the default.
 */
namespace ElroRia.Moonshots.Shared
{
    public enum Statuses
    {
        Pending  = 0,
        Resolved = 1,
        Rejected = 2
    }
}
