// Stand-in for the game's server: the player's hero (one a player): its name, look and whether the
// first customization was done.
namespace GameServer
{
    public partial class PlayerState
    {
        public string HeroName;
        public int HeroVisualWodId = -1;
        public bool HeroCustomized;
    }
}
