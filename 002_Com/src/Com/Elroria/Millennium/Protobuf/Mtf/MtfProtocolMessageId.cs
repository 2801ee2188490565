namespace Com.Elroria.Millennium.Protobuf.Mtf
{
    /// <summary>
    /// Message ids of the season and season ranking queries.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum MtfProtocolMessageId
    {
        MtfCurrentSeason = 653,
        MtfCurrentSeasonRanking = 654,
        MtfCurrentSeasonRankingAlliance = 655,
        MtfSeasonListQueryId = 656,
    }
}
