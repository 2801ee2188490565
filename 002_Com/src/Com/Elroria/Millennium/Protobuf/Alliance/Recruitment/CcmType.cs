namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
    /// <summary>
    /// Message ids of the alliance recruitment notices.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public static class CcmType
    {
        public const int AllianceInviteUpdateNotice = 600;
    }
}
