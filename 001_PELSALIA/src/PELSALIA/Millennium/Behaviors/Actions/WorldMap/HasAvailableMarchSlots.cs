using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Checks if the player has a free march slot to send a march.
	/// </summary>
	[TaskCategory(nameof(WorldMap) + "/Marches")]
	[TaskDescription("Succeeds if player has enough march slots to send a march, fails otherwise")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Vehicle.png")]
	public class HasAvailableMarchSlots : Conditional
	{
		private MarchSystem _marchSystem;

		public override void OnAwake()
		{
			_marchSystem = Systems.Get<MarchSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			// Strictly less: with 3 marches out and a limit of 3 slots this fails, because no slot
			// is free.
			return _marchSystem.GetPlayerMarches().Count < _marchSystem.MarchHelper.GetMaxMarchSlots() ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}
