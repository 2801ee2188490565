// Stand-in for the game's server: the balancing of quests, missions, vault and events it keeps.
using System.Collections.Generic;

namespace GameServer
{
    public partial class World
    {
        public readonly QuestRules QuestRules = new QuestRules();

        public List<PlayerState> Players()
        {
            return new List<PlayerState>(_players.Values);
        }
    }
}
