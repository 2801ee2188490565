/*
 * Numbers the manage alliance screen categories from 0 to 13 without gaps; None is 0, so an unset
 * field or default value picks no category.
 */
namespace ElroRia.Millenium.Alliance.Widgets
{
    public enum ManageAllianceScreenCategoryType
    {
        None = 0x0,
        SendViewInvites = 0x1,
        ManageBlockedList = 0x2,
        AllianceDashboards = 0x3,
        ViewRanks = 0x4,
        ViewPublicProfile = 0x5,
        ChooseLanguage = 0x6,
        ChooseSymbol = 0x7,
        ChangeNameTag = 0x8,
        AllianceDescription = 0x9,
        OpenRecruitment = 0xA,
        TransferLeadership = 0xB,
        DisbandAlliance = 0xC,
        SisterAllianceRequestAndManagement = 0xD,
    }
}
