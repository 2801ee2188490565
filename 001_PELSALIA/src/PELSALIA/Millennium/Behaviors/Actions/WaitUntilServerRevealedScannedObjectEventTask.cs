/*
 * Event-wait task that accepts a ServerRevealedScannedObjectEvent only when the revealed world-map
 * object's prospecting type is one of the listed types; other events are rejected. Its two
 * overrides supply the event type to listen for and the test that each received event must pass.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime.Tasks;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Prospecting.RevealedItemList;
	using ElroRia.Millenium.Scripts.WorldMap.Events;

	[TaskCategory("Events")]
	[TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed if the selected type matches the expected")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
	public class WaitUntilServerRevealedScannedObjectEventTask : WaitUntilEventTask
	{
		public ProspectingItemType[] InputProspectingItemTypes;

		protected override System.Type GetGameEventToListen()
		{
			return typeof(ServerRevealedScannedObjectEvent);
		}

		protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
		{
			var serverRevealedObjectEvent = gameEvent as ServerRevealedScannedObjectEvent;
			if (serverRevealedObjectEvent != null)
			{
				var des = serverRevealedObjectEvent.RevealedWorldMapObject;
				// The type comes from the revealed world-map object, not from a field on the
				// event. An event of any other class fails the cast and is rejected.
				ProspectingItemType itemType = ProspectingItemEntryModel.GetObjectTypeFromWorldMapObject(des);
				if (System.Array.IndexOf(this.InputProspectingItemTypes, itemType) >= 0)
				{
					return ReactToEventType.AcceptEvent;
				}
			}
			return ReactToEventType.RejectEvent;
		}
	}
}
