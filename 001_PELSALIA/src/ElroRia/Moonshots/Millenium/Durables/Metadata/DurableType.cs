/*
 * Durable kinds; Default is 0, so an unset value reads as Default.
 */
namespace ElroRia.Moonshots.Millenium.Durables.Metadata
{
    public enum DurableType
    {
        Default = 0,
        Premium = 1,
        Reward = 2
    }
}
