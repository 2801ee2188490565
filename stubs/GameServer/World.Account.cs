// Stand-in for the game's server: the accounts' credentials in the World.
namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// The player's email becomes email; the account is found by it from then on.
        /// </summary>
        public void ChangeEmail(PlayerState player, string email)
        {
            if (player.Email != null)
                _byEmail.Remove(player.Email);
            player.Email = email;
            _byEmail[email] = player;
        }
    }
}
