using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Balancing
{
    /// <summary>
    /// Binds the shared balancing system to this game's configuration asset.
    /// </summary>
    public class MillenniumBalancingSystem : BalancingSystem<GameConfigScriptable>
    {
    }
}
