/*
 * Event carrying whether the premium probe is now selected.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium
{
    public class SelectedProbeChangedEvent : GameEvent
    {
        public bool PremiumProbeSelected;
    }
}
