// Stand-in for the game's server: the balancing of buildings and research it keeps.
namespace GameServer
{
    public partial class World
    {
        public BuildingRules BuildingRules = BuildingRules.Load(BuildingRules.FindData());
    }
}
