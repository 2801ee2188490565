/*
 * Numbers the building blocks of mail content, with gaps: for example 2 to 4, 6, 9 and 0x10 to
 * 0x11 are unused. Those numbers, cast to this enum, match no member.
 */
namespace ElroRia.Millenium.Mail.Config
{
    public enum MailContentType
    {
        Banner = 0x0,
        Unobtanium = 0x1,
        ResourceList = 0x5,
        Hero = 0x7,
        BattleResults = 0x8,
        AllTroopsDied = 0xA,
        BodyText = 0xB,
        TroopsList = 0xC,
        ItemsList = 0xD,
        Header = 0xF,
        Sender = 0x12,
        HeaderLine0 = 0x13,
        HeaderLine1 = 0x14,
        HeaderLine2 = 0x15,
        ScoutingModules = 0x16,
        EquipmentModule = 0x17,
        AdditionalResourceList = 0x18,
        VaultLevelUp = 0x19,
        UnlockedBuildingList = 0x1A,
        UnlockedSlotsEntry = 0x1B,
    }
}
