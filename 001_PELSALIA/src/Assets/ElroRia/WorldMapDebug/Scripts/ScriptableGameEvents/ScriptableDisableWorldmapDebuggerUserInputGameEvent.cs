/*
 * Marker asset type that binds the disable-user-input world map debugger event to a scriptable
 * game event.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.WorldMapDebug.Scripts.ScriptableGameEvents
{
    public class ScriptableDisableWorldmapDebuggerUserInputGameEvent : ScriptableGameEventT<DisableWorldmapDebuggerUserInputEvent>
    {
    }
}
