// Stand-in for the game's server: a player's place in an alliance (AllianceId is in PlayerState.cs).
namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>
        /// The player's rank in its alliance (a rank id of World.AllianceRanks), 0 outside one.
        /// </summary>
        public int AllianceRankWodId;
        /// <summary>
        /// Whether the player has ever been in an alliance, and ever founded one (the login tells them).
        /// </summary>
        public bool HasEverBeenInAlliance;
        public bool HasEverCreatedAlliance;
        /// <summary>
        /// Help the player gave to alliance members on the day HelpDay (UTC date).
        /// </summary>
        public int HelpGiven;
        public System.DateTime HelpDay;
    }
}
