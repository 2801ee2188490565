/*
 * Data for a hero profile widget: whose profile it is, whether it is the local player's hero, and
 * display values.
 */
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroProfileWidgetParameters : WidgetParameters
    {
        public PlayerProfileData PlayerProfileData;
        public long PlayerId;
        public bool IsMyHero;
        public string HeroName;
        public string PlayerName;
        public int DisplayLevel;
        public int VisualId;
    }
}
