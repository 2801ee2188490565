/*
 * Builds the entries of a reward list from the model's rewards and abilities, turning each
 * quantity item into an entry with a localized description and amount text. Initialization fetches
 * the localization, affix and stats systems, fills the entries, then spawns the section header and
 * the list. ApplyParameters refills the entries and pushes them to an already spawned list. It
 * runs again on active-task updates for the model's queue task type, and on research or building
 * updates depending on that type.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
	public sealed class RewardListWidget : Widget<RewardListParameters>
	{
		[SerializeField, SlotConstrain(typeof(SectionTitle))] private SectionTitleSlotContent RewardsSectionHeader;
		[SerializeField, SlotConstrain(typeof(EntryList))] private EntryListSlotContent RewardList;

		[SerializeField] private LocalizationKey _bonusFormatLocKey;

		[SerializeField] private ScriptableString _section;

		private MillenniumLocalizationSystem  _locaSystem;

		private Affixes _affixes;

		private MillenniumStatsSystem _statsSystem;

		/// <summary>
		/// The systems must be assigned before RefreshData, because CreateRewardParam reads all
		/// three while filling the entries.
		/// </summary>
		protected override IPromise InitializeData()
		{
			_locaSystem = Systems.Get<MillenniumLocalizationSystem>();
			_affixes = Systems.Get<IAffixesHolder>().Affixes;
			_statsSystem = Systems.Get<MillenniumStatsSystem>();

			RefreshData();

			return Promise.Sequence(
				() => SpawnContentInLayout(RewardsSectionHeader, RewardsSectionHeader.Parameters),
				() => SpawnContentInLayout(RewardList, RewardList.Parameters));
		}

		protected override IPromise OnDataChanged()
		{
			ApplyParameters(this.Model);
			return base.OnDataChanged();
		}

		protected override void AddListeners()
		{
			this.Listeners().Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdated);
			// Only "RESEARCH" and "BUILDING" add a second listener; any other task type reacts
			// only to ActiveTaskUpdatedEvent.
			switch (Model.QueueTaskType)
			{
				case "RESEARCH":
					this.Listeners().Add<ElroRia.Millenium.Research.Events.ResearchUpdatedEvent>(OnSystemUpdated);
					break;

				case "BUILDING":
					this.Listeners().Add<BuildingsUpdatedEvent>(OnSystemUpdated);
					break;
			}
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		public override void ApplyParameters(RewardListParameters parameters)
		{
			Model = parameters;
			RefreshData();

			// Without a spawned instance only the parameters are refreshed, and the list is later
			// spawned from those same parameters.
			if (RewardList.contentInstance != null)
			{
				RewardList.contentInstance.UpdateData(RewardList.Parameters);
			}

			base.ApplyParameters(parameters);
		}

		private void RefreshData()
		{
			// Clearing first keeps repeated refreshes from duplicating entries; rewards are added
			// before abilities.
			RewardList.Parameters.EntriesParameters.Clear();
			AddRewardParamToList(Model.Rewards);
			AddRewardParamToList(Model.Abilities);
		}

		private void OnActiveTaskUpdated(ActiveTaskUpdatedEvent eventData)
		{
			if (eventData.TaskType == Model.QueueTaskType)
			{
				ApplyParameters(Model);
			}
		}

		private void OnSystemUpdated(GameEvent eventData)
		{
			ApplyParameters(Model);
		}

		/// <summary>
		/// A stat formatter takes precedence, then a stat wod; otherwise the plain quantity is
		/// formatted with the bonus key and the description stays empty.
		/// </summary>
		private RewardEntryParameters CreateRewardParam(IQuantityItemWod rewardWod)
		{
			RewardEntryParameters entryParams = null;
			StatFormatter statFormatter = _statsSystem.StatFormattingHelper.GetStatFormatter(rewardWod.Id);

			IItemWod singleStatWod = _statsSystem.GetStatWodById(rewardWod.Id);
			string description = string.Empty;
			double amount = rewardWod.Quantity;
			string amountText;
			if (statFormatter != null)
			{
				description = _locaSystem.Text(_affixes.Name.Format(statFormatter.NameKey));
				amountText = _statsSystem.StatFormattingHelper.Text(
					amount, statFormatter, _section.Data);
			}
			else if (singleStatWod != null)
			{
				description = _statsSystem.StatsHelper.GetLocalizedStatDescription(singleStatWod);
				amountText = _bonusFormatLocKey.Text(_statsSystem.StatsHelper.GetFormattedStatAmount(amount));
			}
			else
			{
				amountText = _bonusFormatLocKey.Text(amount.ToQuantityString());
			}

			// Empty amount text yields null, which AddRewardParamToList skips, so the item shows
			// no entry.
			if (!string.IsNullOrEmpty(amountText))
			{
				entryParams = new RewardEntryParameters
				{
					WodId = rewardWod.Id,
					Description = description,
					RewardAmountLocalizedText = amountText,
					RewardAmount = (float) rewardWod.Quantity,
					ChangeTextStyle = false
				};
			}

			return entryParams;
		}

		private void AddRewardParamToList(List<IQuantityItemWod> items)
		{
			// A null list adds nothing, so a model without rewards or abilities gives a shorter or
			// empty list.
			if (items != null)
			{
				for (int i = 0; i < items.Count; ++i)
				{
					RewardEntryParameters rewardParams = CreateRewardParam(items[i]);
					if (rewardParams != null)
					{
						RewardList.Parameters.EntriesParameters.Add(rewardParams);
					}
				}
			}
		}
	}
}
