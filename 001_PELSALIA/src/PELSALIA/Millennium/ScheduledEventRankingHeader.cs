/*
 * Renders the column header row above the event ranking list. It picks the name-column caption
 * according to whether the event is ranked by alliance or by player, then spawns the rank, name
 * and points labels one after another.
 */
namespace PELSALIA.Millennium
{
	using UnityEngine;
	using ElroRia.Moonshots.Shared;

	public class ScheduledEventRankingHeader : ListEntry<ScheduledEventEntryParameters>
	{
		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _rank;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _name;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _points;

		[SerializeField] private LocalizationKey _allianceKey;

		[SerializeField] private LocalizationKey _playerKey;

		protected override IPromise InitializeData()
		{
			EventCharacteristicsWod eventCharacteristics = Systems.Get<ScheduledEventsSystem>().GetEventCharacteristics(Model.ScheduledEvent.Id.EventCharacteristicWodId);
			// Any event type other than Alliance, Solo included, gets the player caption.
			_name.Parameters.LocId = eventCharacteristics.EventType == EventCharacteristicsType.Alliance ? _allianceKey : _playerKey;

			return Promise.Sequence(
				() => SpawnContentInLayout(_rank, _rank.Parameters),
				() => SpawnContentInLayout(_name, _name.Parameters),
				() => SpawnContentInLayout(_points, _points.Parameters)
			);
		}
	}
}
