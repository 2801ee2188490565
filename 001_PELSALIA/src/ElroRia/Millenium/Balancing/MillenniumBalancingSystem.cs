using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Balancing
{
    /// <summary>
    /// Binds the shared balancing system to this game's configuration asset.
    /// </summary>
    public class MillenniumBalancingSystem : BalancingSystem<GameConfigScriptable>
    {
        /// <summary>
        /// Loads the game's configuration once every system is awake, unless one was set on awake.
        /// </summary>
        public override void PostAwakeSystem()
        {
            LoadBalancing();
        }
    }
}
