/*
 * Purchase kinds from 0 to 7 with no gaps; BuyBuilding is 0, so unset values read as that.
 */
namespace ElroRia.Moonshots.Millenium.Events
{
    public enum PurchaseType
    {
        BuyBuilding = 0,
        UpgradeBuilding = 1,
        InstantFinishAction = 2,
        InstantBuyBuilding = 3,
        InstantUpgradeBuilding = 4,
        BuyActionLimit = 5,
        RecruitUnits = 6,
        InstantRecruitment = 7
    }
}
