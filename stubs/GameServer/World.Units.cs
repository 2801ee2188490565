// Stand-in for the game's server: the balancing of units, traps, the hospital, hero equipment
// and crafting it keeps.
namespace GameServer
{
    public partial class World
    {
        public readonly UnitRules UnitRules = new UnitRules();
    }
}
