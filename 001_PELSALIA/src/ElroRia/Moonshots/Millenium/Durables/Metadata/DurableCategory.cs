/*
 * Durable categories; None is 0, the default of an unset value.
 */
namespace ElroRia.Moonshots.Millenium.Durables.Metadata
{
    public enum DurableCategory
    {
        None = 0,
        Hero = 1,
        AllianceSymbol = 2,
        PlayerImage = 3,
    }
}
