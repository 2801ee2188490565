/*
 * Time modifier targets: research, unit training, trap and base construction.
 */
namespace ElroRia.Millennium.Stats
{
    public enum TimeStatModifierType
    {
        Research,
        UnitTraining,
        TrapConstruction,
        BaseConstruction
    }
}
