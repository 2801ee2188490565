/*
 * Bundles everything the other-player hero profile screen displays: profile data, player id and
 * name, and the hero's visual id, name and level.
 */
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Screens
{
    public class OtherPlayerHeroProfileScreenParameters : ScreenParameters
    {
        public PlayerProfileData PlayerProfileData;
        public long PlayerId;
        public int HeroVisualId;
        public string HeroName;
        public int HeroLevel;
        public string PlayerName;
    }
}
