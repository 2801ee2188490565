/*
 * Exposes a promise State as Statuses: Pending, Resolved or Rejected.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IPromiseStatus
    {
        Statuses State { get; }
    }
}
