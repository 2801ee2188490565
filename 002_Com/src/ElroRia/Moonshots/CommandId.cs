namespace ElroRia.Moonshots
{
    /// <summary>
    /// Message ids of the march, rally and mail commands.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum CommandId
    {
        AllianceSendMail = 601,
        BeginRallyAttackBase = 602,
        DeleteSavedMail = 603,
        DeploymentInfo = 604,
        GetAllianceIncomingAttacks = 605,
        GetAllianceRallies = 606,
        GetAllianceRallyWarning = 607,
        GetMails = 608,
        GetMarches = 609,
        GetPlayerMarches = 610,
        GetSystemmailDetails = 611,
        KickDefendingMarch = 612,
        LaunchSettingUpMarchCheat = 613,
        ReadMail = 614,
        RecallMarch = 615,
        ReplyAllianceMail = 616,
        ReplyPlayerMail = 617,
        SaveMail = 618,
        SendPlayerMail = 619,
    }
}
