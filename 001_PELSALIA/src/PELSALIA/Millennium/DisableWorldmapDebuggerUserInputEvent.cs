/*
 * A GameEvent subclass with no members; raising it carries no data.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;

    public class DisableWorldmapDebuggerUserInputEvent : GameEvent
    {
    }
}
