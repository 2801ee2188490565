/*
 * Numbers the formatting kinds for mail content. The values have gaps: 0x3, 0x7 and 0x9 are
 * unused. A loop from 0 to the highest value, or an array indexed by value, would therefore reach
 * numbers with no member; Enum.IsDefined tells the used numbers apart.
 */
namespace ElroRia.Millenium.Mail.Config
{
    public enum MailContentFormatting
    {
        Position = 0x0,
        Amount = 0x1,
        OponentAllianceTagAndName = 0x2,
        ShieldTime = 0x4,
        MercenaryBaseLevel = 0x5,
        OldAllianceTagAndName = 0x6,
        NewAllianceTagAndName = 0x8,
        IssuerName = 0xA,
        TargetName = 0xB,
        RecruitmentStatus = 0xC,
        ChallengeRewardMessage = 0xD,
        SenderName = 0xE,
        OfferName = 0xF,
        OfferHardCurrencyAmount = 0x10,
        AllianceCEOPlayerName = 0x11,
        CompensationReason = 0x12,
        CompensationReasonDescription = 0x13,
        MTFAllianceRankingPlace = 0x14,
        MTFPlayerRankingPlace = 0x15,
        OutcomeStatus = 0x16,
        MiningRigLevel = 0x17,
        AllianceHelpMilestoneThreshold = 0x18,
        EquipmentQualityName = 0x19,
        EventName = 0x1A,
    }
}
