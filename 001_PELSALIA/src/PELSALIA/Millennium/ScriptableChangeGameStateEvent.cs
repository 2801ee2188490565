/*
 * Scriptable game-event asset type for ChangeGameStateEvent, with no added members.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ScriptableChangeGameStateEvent : ScriptableGameEventT<ChangeGameStateEvent>
    {
    }
}
