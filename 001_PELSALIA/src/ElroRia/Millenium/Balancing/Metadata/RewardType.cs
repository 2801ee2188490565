/*
 * Three reward kinds, with implicit values 0 to 2 in declaration order.
 */
namespace ElroRia.Millenium.Balancing.Metadata
{
    public enum RewardType
    {
        Resource,
        Units,
        Expirience
    }
}
