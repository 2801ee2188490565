/*
 * A sealed GameEvent with no members, so it carries no data.
 */
namespace ElroRia.Moonshots.Millenium.Scripts.Utils.Cheats
{
    using Shared;

    public sealed class GetBasePlacementRulesCheatEvent : GameEvent { }
}
