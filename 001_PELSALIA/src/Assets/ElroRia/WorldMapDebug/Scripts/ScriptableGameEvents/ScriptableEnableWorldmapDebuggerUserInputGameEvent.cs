/*
 * Marker asset type that binds the enable-user-input world map debugger event to a scriptable game
 * event.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.WorldMapDebug.Scripts.ScriptableGameEvents
{
    public class ScriptableEnableWorldmapDebuggerUserInputGameEvent : ScriptableGameEventT<EnableWorldmapDebuggerUserInputEvent>
    {
    }
}
