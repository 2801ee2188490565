/*
 * Alliance variant of the goals tab that adds a participants group: up to five top alliance
 * members plus a button that opens the full participants screen. It reuses the base tab's spawn
 * helpers but builds its own queue. The tab starts hidden, the base tab initialization step is
 * left out, and participants sit between the points and sets groups. Participant parameters are
 * built before the base ones on each initialization or server update, and spacing and visibility
 * also cover the participants list.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class ScheduledEventGoalsTabAlliance : ScheduledEventGoalsTab
	{
		private const int PAGE_SIZE = 5;
		[SerializeField]
		[SlotConstrain(typeof(ScheduledEventHeaderEntry))]
		private ScheduledEventHeaderEntrySlotContent _headerParticipants;
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		private EntryListSlotContent _participants;
		[SerializeField]
		public AssetReference ScheduledEventParticipantsScreen;
		[SerializeField]
		private Widget _participantEntry;
		[SerializeField]
		private LocalizationKey _participantsKey;

		protected override void AddSpawnFuncs()
		{
			// The tab is hidden before its children are queued.
			Visible = false;
			Funcs = new List<Func<IPromise>>
			{
				() => SpawnContentInLayout(_infoBox, _infoBox.Parameters),
			};
			SpawnProgress();
			SpawnGroup(_headerPoints, _points, _points.Parameters);
			SpawnGroup(_headerParticipants, _participants);
			SpawnGroup(_headerSets, _sets);
			SpawnGroup(_headerLeaderboardReward, _leaderboardReward);
		}

		/// <summary>
		/// The participants group is shown only when the event has alliance data with at least one
		/// ranked member; the other groups follow the base rules.
		/// </summary>
		protected override void UpdateGroupsVisible()
		{
			List<RankingPlayer> topAllianceMemberRankings =
				Model.ScheduledEvent.AllianceData?.TopAllianceMemberRankings;
			bool visible = topAllianceMemberRankings != null && topAllianceMemberRankings.Count > 0;

			_headerParticipants.As<ScheduledEventHeaderEntry>().Visible = visible;
			_participants.As<EntryList>().Visible = visible;
			base.UpdateGroupsVisible();
		}

		protected override void UpdateComponentsParameters()
		{
			UpdateParticipants();
			base.UpdateComponentsParameters();
		}

		protected override void UpdateSpacing(float spacing)
		{
			_participants.As<EntryList>().SetSpacing(spacing);
			base.UpdateSpacing(spacing);
		}

		private void UpdateParticipants()
		{
			EventCharacteristicsWod eventCharacteristicsWod =
				Systems.Get<ScheduledEventsSystem>()
					.GetEventCharacteristics(Model.ScheduledEvent.Id.EventCharacteristicWodId);

			_participants.Parameters.EntriesParameters.Clear();
			_participants.Parameters.EntryPrefabs.Clear();

			// Rows are built only for alliance-type events that carry ranking data; otherwise both
			// lists stay empty after the clear above.
			if (eventCharacteristicsWod.EventType == EventCharacteristicsType.Alliance &&
				Model.ScheduledEvent.AllianceData != null &&
				Model.ScheduledEvent.AllianceData.TopAllianceMemberRankings != null)
			{
				// Stops at PAGE_SIZE: with eight ranked members, five participant rows are added,
				// and the button then makes six entries.
				for (int rankingIndex = 0;
					rankingIndex < Model.ScheduledEvent.AllianceData.TopAllianceMemberRankings.Count &&
					rankingIndex < PAGE_SIZE;
					rankingIndex++)
				{
					RankingPlayer rankingPlayer =
						Model.ScheduledEvent.AllianceData.TopAllianceMemberRankings[rankingIndex];
					_participants.Parameters.EntriesParameters
						.Add(new ScheduledEventParticipantEntryParameters()
							.Set(rankingPlayer, false));
					_participants.Parameters.EntryPrefabs.Add(_participantEntry);
				}

				// The button row goes after the player rows and adds its own prefab alongside its
				// parameters.
				AddButtonEntry(ref _participants, OnParticipants, _participantsKey);
			}
		}

		private void OnParticipants()
		{
			// Opens the participants screen with parameters built for the current event.
			EventsManager.SendEvent(
				new OpenScreen()
					.Set(
						ScheduledEventParticipantsScreen.AssetName,
						new ScheduledEventScreenParameters().Set(Model.ScheduledEvent)));
		}
	}
}
