using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface for GameStateTrackingSystem.
    /// </summary>
    public interface IGameStateTrackingSystem : ISystem
    {
        /// <summary>
        /// Returns current game state.
        /// </summary>
        GameStateEnum GetCurrentGameState();
    }
}
