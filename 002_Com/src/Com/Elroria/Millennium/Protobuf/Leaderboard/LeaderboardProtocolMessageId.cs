namespace Com.Elroria.Millennium.Protobuf.Leaderboard
{
    /// <summary>
    /// Message ids of the leaderboard queries.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum LeaderboardProtocolMessageId
    {
        PlayTestCurrentPointsInSeasonQueryId = 635,
        PlayTestTopPlayersOfSeasonQueryId = 636,
    }
}
