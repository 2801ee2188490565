/*
 * Behavior-tree action that marks the guide as unsuccessful and records a failure reason. It
 * writes the input localization key and its parameters to the outputs only when no failure key is
 * stored yet, so the first recorded reason is kept. It always sets the success flag to false and
 * returns Success.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;

	[TaskCategory("Guide")]
	[TaskDescription("Indicates that the guide failed to succeed, with the reason of failure")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Success.png")]
	public class GuideTerminated : Action
	{
		[Tooltip("Localization key to display the reason for the termination")]
		public SharedLocalizationKey InputLocalizationKey;

		[RequiredField]
		[Tooltip("Sets the localization key here, if no key was set before")]
		public SharedLocalizationKey OutputFailureLocalizationKey;

		[Tooltip("Parameters to the localization key")]
		public SharedString[] InputLocalizationKeyParams;

		[Tooltip("Parameters for the localization key to be written")]
		public SharedStringArray OutputFailureLocalizationKeyParams;

		[RequiredField]
		public SharedBool OutputGuideHasCompletedSuccessfully;

		public override TaskStatus OnUpdate()
		{
			// copies the localization key to the output, in case it was not set yet
			if (this.InputLocalizationKey != null && this.InputLocalizationKey.Value != null && this.OutputFailureLocalizationKey.Value == null)
			{
				this.OutputFailureLocalizationKey.SetValue(this.InputLocalizationKey.Value);
				// Parameters are written only together with a newly stored key. When there are no
				// parameters, the output parameter array keeps whatever value it already had.
				if (this.InputLocalizationKeyParams != null && this.InputLocalizationKeyParams.Length > 0)
				{
					string[] parameters = new string[InputLocalizationKeyParams.Length];
					// Each SharedString's current value is read here, so the stored reason uses
					// the parameter values as they are at termination.
					for (int i = 0; i < this.InputLocalizationKeyParams.Length; i++)
					{
						parameters[i] = this.InputLocalizationKeyParams[i].Value;
					}
					this.OutputFailureLocalizationKeyParams.SetValue(parameters);
				}
			}
			this.OutputGuideHasCompletedSuccessfully.SetValue(false);

			return TaskStatus.Success;
		}
	}
}
