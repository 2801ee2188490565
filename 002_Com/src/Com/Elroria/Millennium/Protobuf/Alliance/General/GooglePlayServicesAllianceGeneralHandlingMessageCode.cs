namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
    /// <summary>
    /// Message ids of the alliance description and headline commands.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum GooglePlayServicesAllianceGeneralHandlingMessageCode
    {
        ALLIANCEGENERAL_MSGID_CHANGE_ALLIANCE_DESCRIPTION_REQ = 632,
        ALLIANCEGENERAL_MSGID_CHANGE_ALLIANCE_HEADLINE_REQ = 633,
    }
}
