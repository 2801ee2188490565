/*
 * Fills one participant's card in a battle details report. It first copies the name, participant
 * type, icon and background colour from the model, then builds one row-parameter object per unit
 * and per trap and formats the kill and trap-destroyed counts. Finally it spawns each slot in a
 * fixed sequence that begins with the base initialization. Trap rows and their separator are
 * spawned only when the report lists traps, and the trap-destroyed labels are spawned only for an
 * attacker.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Mail.Config;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
	public sealed class MailBattleDetailsListEntry : ListEntry<MailBattleDetailsEntryParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent PlayerName;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent PlayerParticipantType;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent PlayerIcon;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UnitsListHeaderSurvivors;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UnitsListHeaderLost;
		[SerializeField, SlotConstrain(typeof(EntryList))] private EntryListSlotContent UnitsList;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent TrapsListSeparator;
		[SerializeField, SlotConstrain(typeof(EntryList))] private EntryListSlotContent TrapsList;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent ConfirmedKillsHeader;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent ConfirmedKillsAmount;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent TrapsDestroyedHeader;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent TrapsDestroyedAmount;
		/// <summary>
		/// A direct image reference rather than a slot, so its colour is set here and it is never
		/// spawned.
		/// </summary>
		[SerializeField] private ImageMoonshots _backgroundImage;

		protected override IPromise InitializeData()
		{
			PlayerName.Parameters.Text = Model.Report.PlayerName;
			// The participant type is turned into a localization key through MailSystem, not into
			// display text.
			PlayerParticipantType.Parameters.LocId = Systems.Get<MailSystem>().GetParticipantTypeName(Model.Report.Report.ParticipantType);
			PlayerIcon.Parameters.SpriteId = Model.Report.PlayerIconSpriteId;

			// The colour set depends on whether this card belongs to the active player's side;
			// within that set, supporters get SupporterColor and everyone else gets MainColor.
			var colorConfig = Systems.Get<MailSystem>().GetColorConfiguration(Model.IsOnActivePlayerSide);

			_backgroundImage.ColorReference = Model.Report.IsSuporter ? colorConfig.SupporterColor : colorConfig.MainColor;

			// Entries are typed as object so the generic entry list can take them; each unit
			// becomes one MailBattleDetailsUnitListEntryParameters.
			List<object> UnitsListEntries = new List<object>();

			for (int i = 0; i < Model.Report.UnitsData.Count; i++)
			{
				UnitsListEntries.Add(new MailBattleDetailsUnitListEntryParameters()
				{
					Data = Model.Report.UnitsData[i],
				});
			}

			UnitsList.Parameters.EntriesParameters = UnitsListEntries;

			// With zero traps, the trap list parameters keep whatever they held before, and
			// neither the separator nor the list is spawned.
			bool hasTraps = Model.Report.TrapsData.Count > 0;

			if (hasTraps)
			{
				List<object> TrapsListEntries = new List<object>();

				for (int i = 0; i < Model.Report.TrapsData.Count; i++)
				{
					// Traps reuse the unit row parameter type; the row widget tells them apart
					// through the data's IsUnit flag.
					TrapsListEntries.Add(new MailBattleDetailsUnitListEntryParameters()
					{
						Data = Model.Report.TrapsData[i],
					});
				}

				TrapsList.Parameters.EntriesParameters = TrapsListEntries;
			}

			ConfirmedKillsAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Report.ConfirmedKills);
			TrapsDestroyedAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Report.TrapsDestroyed);

			// Each spawn is wrapped in a lambda so Promise.Sequence starts it only when the
			// previous one has resolved. For non-attackers, Promise.Resolved() keeps the entry
			// count fixed and leaves those two labels unspawned.
			List<System.Func<IPromise>> promises = new List<System.Func<IPromise>>() {
				() => base.InitializeData(),
				() => SpawnContentInLayout(PlayerName, PlayerName.Parameters),
				() => SpawnContentInLayout(PlayerParticipantType, PlayerParticipantType.Parameters),
				() => SpawnContentInLayout(PlayerIcon, PlayerIcon.Parameters),
				() => SpawnContentInLayout(UnitsListHeaderSurvivors, UnitsListHeaderSurvivors.Parameters),
				() => SpawnContentInLayout(UnitsListHeaderLost, UnitsListHeaderLost.Parameters),
				() => SpawnContentInLayout(UnitsList, UnitsList.Parameters),
				() => SpawnContentInLayout(ConfirmedKillsHeader, ConfirmedKillsHeader.Parameters),
				() => SpawnContentInLayout(ConfirmedKillsAmount, ConfirmedKillsAmount.Parameters),
				() => Model.Report.IsAttacker ? SpawnContentInLayout(TrapsDestroyedHeader, TrapsDestroyedHeader.Parameters) : Promise.Resolved(),
				() => Model.Report.IsAttacker ? SpawnContentInLayout(TrapsDestroyedAmount, TrapsDestroyedAmount.Parameters) : Promise.Resolved(),
			};

			// Added after the fixed list, so the trap separator and trap list spawn last, after
			// the kill labels.
			if (hasTraps)
			{
				promises.Add(() => SpawnContentInLayout(TrapsListSeparator, TrapsListSeparator.Parameters));
				promises.Add(() => SpawnContentInLayout(TrapsList, TrapsList.Parameters));
			}

			return Promise.Sequence(promises);
		}
	}
}
