using UnityEngine;

namespace ElroRia.Millenium.WorldMap.HUD
{
    /// <summary>
    /// WorldMapDisplay defines references to the different ui pieces of the worldmap display
    /// </summary>
    public class WorldMapDisplay : MonoBehaviour
    {
        [SerializeField] private WorldMapTextDisplay _textDisplay;
        [SerializeField] private WorldMapTimerDisplay _timerDisplay;

        public WorldMapTextDisplay TextDisplay => _textDisplay;

        public WorldMapTimerDisplay TimerDisplay => _timerDisplay;
    }
}
