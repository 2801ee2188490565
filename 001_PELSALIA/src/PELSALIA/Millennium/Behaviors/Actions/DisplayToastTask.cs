/*
 * Behavior-tree action that shows a toast by sending a ShowToastEvent built from a localization
 * key and optional string parameters. It fails only when no key is set.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("Guide")]
	[TaskDescription("Displays a toast given a message")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Announcement.png")]
	public class DisplayToastTask : Action
	{
		public SharedLocalizationKey InputLocalizationKey;
		public SharedStringArray InputLocalizationKeyParams;

		public override TaskStatus OnUpdate()
		{
			var key = InputLocalizationKey.Value;
			if (key == null)
			{
				return TaskStatus.Failure;
			}
			string[] parameters = InputLocalizationKeyParams.Value;
			object[] paramObjects = null;
			// The parameters are copied into an object array for the event. When the parameter
			// array is null or empty, the event gets null instead.
			if (parameters != null && parameters.Length > 0)
			{
				paramObjects = new object[parameters.Length];
				System.Array.Copy(parameters, paramObjects, parameters.Length);
			}
			EventsManager.SendEvent(new ShowToastEvent().Set(key, paramObjects));
			return TaskStatus.Success;
		}
	}
}
