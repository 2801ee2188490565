/*
 * Behavior-tree action that records success for the running guide by writing true to a required
 * shared flag. It does nothing else and always returns Success.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;

	[TaskCategory("Guide")]
	[TaskDescription("Sets this guide as completed successfully.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Success.png")]
	public class GuideCompletedSuccessfuly : Action
	{
		[RequiredField]
		public SharedBool OutputGuideHasCompletedSuccessfully;

		public override TaskStatus OnUpdate()
		{
			this.OutputGuideHasCompletedSuccessfully.SetValue(true);
			return TaskStatus.Success;
		}
	}
}
