using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Check if the current game state is the one expected
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Checks the current game state, succeeds if matches, fails otherwise"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}CloseScreen.png")]
    public class IsCurrentGameState : Conditional
    {
        public SharedGameStateEnum InputSharedGameStateEnum;
        private IGameStateTrackingSystem _gameStateTrackingSystem;

        public override void OnAwake()
        {
            // Cached on awake, so the tracking system must exist when the tree is created.
            _gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();
        }

        /// <summary>
        /// Overrides the update call and checks if the current game state is the one expected
        /// </summary>
        /// <returns>Success if the state matches, failure otherwise</returns>
        public override TaskStatus OnUpdate()
        {
            // Evaluated fresh each tick and never returns Running, so callers must repeat it
            // themselves if they want to wait.
            return _gameStateTrackingSystem.GetCurrentGameState() == InputSharedGameStateEnum.Value
                        ? TaskStatus.Success
                        : TaskStatus.Failure;
        }
    }
}
