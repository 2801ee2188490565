/*
 * Behaviour-tree action that clamps a shared scroll value into the 0 to 1 range and broadcasts it
 * as a scroll event for the march setup screen. It sends the event and returns Success on every
 * update, whatever screen is open.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
	/// <summary>
	/// Scrolls the MarchSetupScreen.
	/// </summary>
	[TaskCategory("UI")]
	[TaskDescription("Scrolls MarchSetupScreen to the given position. If the screen is not open, this task is ignored.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
	public class ScrollMarchSetupScreenTask : Action
	{
		[Tooltip("Accepts values between 0 and 1, being 0 at the bottom and 1 at the top")]
		[UnityEngine.Range(0, 1)]
		public SharedFloat InputVerticalNormalizedScroll;

		public override TaskStatus OnUpdate()
		{
			// Clamping keeps values set at runtime in range, e.g. 1.4 becomes 1 and -0.2 becomes
			// 0.
			var normalizedScroll = UnityEngine.Mathf.Clamp01(this.InputVerticalNormalizedScroll.Value);
			EventsManager.SendEvent(new ScrollMarchSetupScreenToRelativePositionEvent().Set(normalizedScroll));

			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			base.OnReset();

			this.InputVerticalNormalizedScroll = 0f;
		}
	}
}
