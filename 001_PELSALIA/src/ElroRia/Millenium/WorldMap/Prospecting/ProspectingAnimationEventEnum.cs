/*
 * Prospecting animation events; the only member, VeinProbeLanded, equals 0.
 */
namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public enum ProspectingAnimationEventEnum
    {
        VeinProbeLanded = 0x0,
    }
}
