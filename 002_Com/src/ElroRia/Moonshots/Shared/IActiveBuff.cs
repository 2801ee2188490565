/*
 * Timed buff tied to a WodId, with settable remaining seconds and an expiry flag.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IActiveBuff
    {
        int WodId { get; }

        bool IsExpired { get; }

        long SecondsRemaining { get; set; }
    }
}
