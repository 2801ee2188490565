/*
 * Kinds of record parameter; None is 0 and the default.
 */
namespace ElroRia.Millenium.Quest.MetaData
{
    public enum RecordParameterType
    {
        None = 0,
        Unit = 1,
        Trap = 2,
        MainBaseStat = 3,
        WorldMapObject = 4,
        Equipment = 5
    }
}
