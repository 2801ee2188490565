/*
 * Binds OpenMarchManagerEvent to the generic scriptable game event base type.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ScriptableOpenMarchManagerEvent : ScriptableGameEventT<OpenMarchManagerEvent> { }
}
