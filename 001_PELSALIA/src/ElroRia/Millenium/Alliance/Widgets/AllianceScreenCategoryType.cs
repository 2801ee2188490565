/*
 * Numbers the alliance screen categories from 0 to 13 without gaps; None is 0, so a field that is
 * never set selects no category.
 */
namespace ElroRia.Millenium.Alliance.Widgets
{
    public enum AllianceScreenCategoryType
    {
        None = 0x0,
        CorporateHQ = 0x1,
        AllianceStore = 0x2,
        ManageAlliance = 0x3,
        AllianceGift = 0x4,
        Members = 0x5,
        ResourceHelp = 0x6,
        LeaveAlliance = 0x7,
        AllianceHelp = 0x8,
        ReinforceAllies = 0x9,
        AllianceMobilization = 0xA,
        AllianceComments = 0xB,
        PublicProfileScreen = 0xC,
        AllianceStats = 0xD,
    }
}
