/*
 * Event with no data; its type alone signals that a skill tree has loaded.
 */
namespace ElroRia.Millenium.Scripts.SkillTree.Events
{
    using ElroRia.Moonshots.Shared;

    public class SkillTreeLoadedEvent : GameEvent
    {
    }
}
