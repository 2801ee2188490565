/*
 * Game event with no data; listeners react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Hud.Events
{
    public class BeforeRebuildingTasksEvent: GameEvent
    {
    }
}
