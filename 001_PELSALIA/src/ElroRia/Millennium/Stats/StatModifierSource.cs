/*
 * Where a stat modifier comes from; Building is 0, the default.
 */
namespace ElroRia.Millennium.Stats
{
    public enum StatModifierSource
    {
        Building,
        Consumable,
        Research,
        HeroSkills,
        Equipment
    }
}
