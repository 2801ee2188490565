/*
 * Numbers navigation targets, with None as 0. Values run without gaps from 0 to 0x16, then jump to
 * 0x32 and 0x33. An array indexed by value and sized by the member count would therefore miss the
 * last two.
 */
namespace ElroRia.Millenium.UI.GoTo
{
    public enum GoToType
    {
        None = 0x0,
        GoToUnit = 0x1,
        GoToTrap = 0x2,
        GoToCityEmptySpace = 0x3,
        GoToProspecting = 0x4,
        GoToVein = 0x5,
        GoToSpaceport = 0x6,
        GoToWorldMap = 0x7,
        GoToMercBase = 0x8,
        GoToHighestBuilding = 0x9,
        GoToConsumable = 0xA,
        GoToShopSubCategory = 0xB,
        GoToResource = 0xC,
        GoToResearch = 0xD,
        GoToBuildingScreen = 0xE,
        GoToAllianceScreen = 0xF,
        GoToAllianceIncentivizedDialog = 0x10,
        GoToConsumableUseBoostScreen = 0x11,
        GoToSpecificBuilding = 0x12,
        GoToSpecificBaseSlot = 0x13,
        GoToDailyMission = 0x14,
        GoToCrafting = 0x15,
        GoToAllianceMission = 0x16,
        GoToWorldMapPosition = 0x32,
        GoToUrlLink = 0x33,
    }
}
