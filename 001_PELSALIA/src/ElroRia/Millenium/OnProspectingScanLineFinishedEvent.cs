/*
 * Event marking that a prospecting scan line has finished; it carries no data.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium
{
    public class OnProspectingScanLineFinishedEvent : GameEvent { }
}
