/*
 * Behavior-tree action that ends the running guide on the owner's SingleGuide component and sends
 * a GuideFinishedEvent with its outcome. Either the task's update or the behavior's completion can
 * end the guide, and a flag makes sure it happens once per run.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.GuideTrees;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("Guide")]
	[TaskDescription("Closes the guide and triggers a cleanup")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}ExitToApp.png")]
	public class GuideEndedTask : Action
	{
		private SingleGuide _singleGuide;
		/// <summary>
		/// Set once the guide has been ended. It is cleared after behavior completion and on reset
		/// so that the next run can end the guide again.
		/// </summary>
		private bool _hasInidicatedEnd;

		public override void OnAwake()
		{
			this._hasInidicatedEnd = false;
			this._singleGuide = this.Owner.GetComponent<SingleGuide>();
		}

		public override void OnBehaviorComplete()
		{
			this.FinishGuide();
			this._hasInidicatedEnd = false;
		}

		public override TaskStatus OnUpdate()
		{
			this.FinishGuide();
			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			base.OnReset();
			this._hasInidicatedEnd = false;
		}

		private void FinishGuide()
		{
			// Nothing happens when the owner has no SingleGuide component.
			if (this._singleGuide && !this._hasInidicatedEnd)
			{
				this._hasInidicatedEnd = true;
				this._singleGuide.EndRunningGuide();
				EventsManager.SendEvent(new GuideFinishedEvent().Set(this._singleGuide.HasCompletedSuccessfully, this._singleGuide.FailureLocalizationKey, this._singleGuide.GetCurrentQuestLevelWodId()));
			}
		}
	}
}
