/*
 * Shows the hero's stat bonuses in a tab: a header naming the applied bonuses, an information
 * panel, a list of stat entries and a source filter widget. The entries come from the profile
 * stats calculation for the hero boost type, limited to the selected source names. The list is
 * rebuilt when the hero or stats change, when the source filter reports a new set, or when the tab
 * data changes.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Buildings.Widgets.Manage;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;

using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hero.UI.Tabs
{
	public class HeroStatsTab : TabWidget<HeroScreenParameters>
	{
		[SerializeField, SlotConstrain(typeof(InformationWidget))]
		protected InformationSlotContent Information;

		[SerializeField, SlotConstrain(typeof(ManageEntriesHeader))]
		protected ManageEntrySlotContent Header;

		[SerializeField, SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent Entries;

		[SerializeField, SlotConstrain(typeof(StatModifierSourcesWidget))]
		protected SlotContent StatModifierSources;

		[UnityEngine.SerializeField]
		private Widget _playerProfileStatEntry;

		[UnityEngine.SerializeField]
		private LocalizationKey _appliedBonusesKey;

		[UnityEngine.SerializeField]
		private Affix _heroBoostCategoryTitle;

		/// <summary>
		/// Source names set in the inspector. They seed the active filter set each time the data is
		/// initialized.
		/// </summary>
		[SerializeField]
		private List<string> _sourceList;
		private MillenniumLocalizationSystem _localizationSystem;
		private PlayerProfileSystem _playerProfileSystem;
		private ProfileStatsCalculationSystem _profileStatsCalculationSystem;
		private HashSet<string> _sources;

		protected override void Awake()
		{
			_profileStatsCalculationSystem = Systems.Get<ProfileStatsCalculationSystem>();
			_localizationSystem            = Systems.Get<MillenniumLocalizationSystem>();
			_playerProfileSystem           = Systems.Get<PlayerProfileSystem>();

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// A fresh set is built from the serialized list, so duplicate names collapse and
			// earlier filter changes are dropped on re-initialization.
			_sources = new HashSet<string>(_sourceList);

			Header.Parameters.AttributesValues.Clear();
			Header.Parameters.EntryName = _localizationSystem.Text(_appliedBonusesKey);
			// This fills Entries.Parameters, so it must run before the Entries spawn below.
			UpdateEntriesParameters();

			Information.Parameters.InfoButtonParameters.TableContent = _playerProfileSystem.GetInformationTableEntryParameters(ProfileStatsAndBoostType.HeroBoost);

			// The lambdas defer each call, so every step starts only after the previous promise
			// resolves, giving a fixed spawn order.
			return Promise.Sequence(
				() => base.InitializeData(),
				() => SpawnContentInLayout(Header, Header.Parameters),
				() => SpawnContentInLayout(Information, Information.Parameters),
				() => SpawnContentInLayout(Entries, Entries.Parameters),
				() => SpawnContentInLayout(StatModifierSources, new StatModifierSourcesParameters
				{
					OnSourcesChanged = OnSourcesChanged,
					Sources          = _sources
				})
			);
		}

		public override void OnInitialized()
		{
			// Adds 50 units of bottom padding to the list layout for this tab. Dispose puts it
			// back to 0.
			Entries.contentInstance.GetComponent<LayoutGroup>().padding.bottom = 50;
			base.OnInitialized();
		}

		public override void Dispose()
		{
			Entries.contentInstance.GetComponent<LayoutGroup>().padding.bottom = 0;
			base.Dispose();
		}

		protected override void AddListeners()
		{
			this.Listeners().Add<HeroUpdatedEvent>(OnUpdateEvent)
							.Add<StatsUpdatedEvent>(OnUpdateEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// A single generic handler serves both HeroUpdatedEvent and StatsUpdatedEvent, because
		/// both just rebuild the list.
		/// </summary>
		private void OnUpdateEvent<T>(T eventData) where T : GameEvent
		{
			UpdateEntries();
		}

		private void OnSourcesChanged(HashSet<string> sources)
		{
			// The source widget supplies the whole new set. It replaces the current one before the
			// entries are recalculated with it.
			_sources = sources;
			UpdateEntries();
		}

		protected void UpdateEntriesParameters()
		{
			var profileStatsForProfileAndGlobalBoost = _profileStatsCalculationSystem.GetProfileStats(ProfileStatsAndBoostType.HeroBoost, _sources);

			var statsEntryTypes = new List<ProfileStatsAndBoostType>
				{ ProfileStatsAndBoostType.HeroBoost };

			var newList = Systems.Get<PlayerProfileSystem>().CreateStatSetEntries(
				profileStatsForProfileAndGlobalBoost, statsEntryTypes, _playerProfileStatEntry);

			Entries.Parameters.EntriesParameters = newList;
		}

		/// <summary>
		/// Recomputes the entry parameters, then pushes them into the already spawned EntryList. It
		/// needs the list to exist.
		/// </summary>
		private void UpdateEntries()
		{
			UpdateEntriesParameters();
			Entries.As<EntryList>().UpdateData(Entries.Parameters);
		}

		protected override IPromise OnDataChanged()
		{
			UpdateEntries();
			return base.OnDataChanged();
		}
	}
}
