/*
 * Event-wait task that listens for UnitInventoryItemSelectedEvent and accepts it only when the
 * selected unit id matches CombatantWodId. Any other event is rejected.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Units.Events;

	[TaskCategory("Events")]
	[TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. will only succeed when the specific combatant was selected")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
	public class WaitUntilUnitInventoryItemSelectedEventTask : WaitUntilEventTask
	{
		public SharedInt CombatantWodId;

		protected override System.Type GetGameEventToListen()
		{
			return typeof(UnitInventoryItemSelectedEvent);
		}

		protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
		{
			var inventoryItemSelectedEvent = gameEvent as UnitInventoryItemSelectedEvent;
			// CombatantWodId is read for each event. A selection of any other unit, or an event of
			// another class, is rejected.
			if (inventoryItemSelectedEvent != null && inventoryItemSelectedEvent.UnitId == this.CombatantWodId.Value)
			{
				return ReactToEventType.AcceptEvent;
			}
			return ReactToEventType.RejectEvent;
		}
	}
}
