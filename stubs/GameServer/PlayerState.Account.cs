// Stand-in for the game's server: what it keeps of one player's account beyond its credentials.
namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>
        /// Set when the player accepts the data consent (GivenDataConsent, 540).
        /// </summary>
        public bool DataConsentGiven;
    }
}
