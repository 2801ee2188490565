/*
 * Event-wait task that listens for StartedMissionQueryEvent and accepts one only when its mission
 * type equals the shared InputMissionType value. Every other event is rejected.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("Events")]
	[TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. will only succeed when any mission was started")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
	public class WaitUntilStartedDailyMissionEventTask : WaitUntilEventTask
	{
		public SharedMissionType InputMissionType;

		protected override System.Type GetGameEventToListen()
		{
			return typeof(StartedMissionQueryEvent);
		}

		protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
		{
			var startedMissionQueryEvent = gameEvent as StartedMissionQueryEvent;
			// InputMissionType is read each time an event arrives, so changing the shared variable
			// while waiting affects later events.
			return startedMissionQueryEvent != null && startedMissionQueryEvent.MissionType == this.InputMissionType.Value
				? ReactToEventType.AcceptEvent
				: ReactToEventType.RejectEvent;
		}
	}
}
