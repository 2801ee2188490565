/*
 * Event holding one bool flag with a public setter, so it can be set directly or through the
 * chaining Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class UpdateProspectingModeEvent : GameEvent
    {
        public bool ActivateProspectingMode { get; set; }

        public UpdateProspectingModeEvent Set(bool activateProspectingMode)
        {
            ActivateProspectingMode = activateProspectingMode;
            return this;
        }
    }
}
