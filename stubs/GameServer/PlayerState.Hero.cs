// Stand-in for the game's server: the player's hero (one a player): its name, look and whether the
// first customization was done, and the level reached in each of its skills.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        public string HeroName;
        public int HeroVisualWodId = -1;
        public bool HeroCustomized;
        /// <summary>
        /// The hero's level reached (an index of UnitRules.HeroLevels), its skill points given.
        /// </summary>
        public int HeroLevel;
        /// <summary>
        /// Skill characteristic wod id to the skill level wod id learned.
        /// </summary>
        public readonly Dictionary<int, int> HeroSkills = new Dictionary<int, int>();
    }
}
