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
        /// Help the player gave to alliance members on the day HelpDay (UTC date).
        /// </summary>
        public int HelpGiven;
        public System.DateTime HelpDay;
    }
}
