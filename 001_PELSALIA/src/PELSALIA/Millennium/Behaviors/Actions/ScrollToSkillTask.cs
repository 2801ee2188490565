using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.SkillTree.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
	/// <summary>
	/// Scrolls the current screen to a given skill, assuming the current screen is displaying skills.
	/// This task does not fail (even when screen is not open).
	/// </summary>
	[TaskCategory("UI")]
	[TaskDescription("Scrolls the current screen to a given skill, assuming the current screen is displaying skills. This task does not fail (even when screen is not open).")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
	public class ScrollToSkillTask : Action
	{
		/// <summary>
		/// Characteristic wod id of the skill to scroll to, passed through unchecked.
		/// </summary>
		public SharedInt InputSkillCharacteristicWodId;

		/// <summary>
		/// Always succeeds, since the event is only broadcast; a wrong id or a closed screen is
		/// never reported back.
		/// </summary>
		public override TaskStatus OnUpdate()
		{
			EventsManager.SendEvent(new ScrollToSkillEvent().Set(InputSkillCharacteristicWodId.Value));

			return TaskStatus.Success;
		}
	}
}
