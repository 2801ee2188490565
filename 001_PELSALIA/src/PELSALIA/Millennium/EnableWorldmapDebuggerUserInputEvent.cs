/*
 * A GameEvent subclass without members; its type is the whole message.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;

    public class EnableWorldmapDebuggerUserInputEvent : GameEvent
    {
    }
}
