/*
 * Adds no members; all behaviour comes from ReadyComponent with this type as argument.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class WorldmapReadyComponent : ReadyComponent<WorldmapReadyComponent> { }
}
