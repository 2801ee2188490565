/*
 * Behaviour-tree action that broadcasts a change-game-state event carrying the shared game state
 * value. It returns Success right away, without waiting for or checking the state change.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
	/// <summary>
	/// Switch the game state to the given one
	/// </summary>
	[TaskCategory("UI")]
	[TaskDescription("Switches the current game state")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}CloseScreen.png")]
	public class SwitchToGameStateTask : Action
	{
		public SharedGameStateEnum InputSharedGameStateEnum;

		public override TaskStatus OnUpdate()
		{
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(this.InputSharedGameStateEnum.Value));

			return TaskStatus.Success;
		}
	}
}
