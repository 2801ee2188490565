// Stand-in for the game's server: what it keeps of one player's account beyond its credentials.
using System;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>
        /// Set when the player accepts the data consent (GivenDataConsent, 540).
        /// </summary>
        public bool DataConsentGiven;

        /// <summary>
        /// When the account was made; the AgeAccount cheat moves it back.
        /// </summary>
        public DateTime CreatedAt = DateTime.UtcNow;

        /// <summary>
        /// The mails the server sent to the account's email: a confirmation link on each link, change
        /// and resend, a password reset link on each reset asked for.
        /// </summary>
        public int ConfirmationMailsSent;
        public int PasswordResetMailsSent;
    }
}
