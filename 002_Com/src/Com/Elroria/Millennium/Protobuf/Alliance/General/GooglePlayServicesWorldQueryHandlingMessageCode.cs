namespace Com.Elroria.Millennium.Protobuf.Alliance.General
{
    /// <summary>
    /// Message ids of the world queries.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum GooglePlayServicesWorldQueryHandlingMessageCode
    {
        WORLD_QUERY_MSGID_ALLIANCE_PROFILE_REQ = 634,
    }
}
