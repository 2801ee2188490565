/*
 * Numbers the modules of a scouting report contiguously from 0 to 11, so a twelve-slot array
 * indexed by value covers them all.
 */
namespace ElroRia.Millenium.Mail
{
    public enum ScoutingListModuleType
    {
        Resources = 0x0,
        Buildings = 0x1,
        DefendingTroops = 0x2,
        ReinforcingTroops = 0x3,
        Traps = 0x4,
        TargetPlayer = 0x5,
        CommanderInfo = 0x6,
        CommanderBoosts = 0x7,
        ReinforcingPlayers = 0x8,
        Unobtanium = 0x9,
        CommanderEquipmentBoosts = 0xA,
        PossibleLoot = 0xB,
    }
}
