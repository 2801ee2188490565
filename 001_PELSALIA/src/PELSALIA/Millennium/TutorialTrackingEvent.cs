/*
 * Event carrying a label string, such as an instruction name followed by " - End" when instruction
 * end tracking is on.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class TutorialTrackingEvent : GameEvent
    {
        public string GameStateName;

        public TutorialTrackingEvent(string gameStateName)
        {
            GameStateName = gameStateName;
        }
    }
}
