using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface for GameStateTrackWritingSystem.
    /// </summary>
    public interface IGameStateTrackWritingSystem : ISystem
    {
        /// <summary>
        /// Call to notify gamestate track system that we should change game states.
        /// </summary>
        /// <param name="fromGameState">state that state track is currently in.</param>
        /// <param name="toGameStateEnum">state that state track is switch to.</param>
        void ChangeGameStateFrom(GameStateEnum fromGameState, GameStateEnum toGameStateEnum);
    }
}
