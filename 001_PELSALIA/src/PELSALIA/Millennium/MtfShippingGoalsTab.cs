/*
 * Tab for an MTF season showing milestone reward sets, a points progress bar, an Unobtanium
 * conversion info box, and ranking and spaceport buttons. InitializeData fills slot parameters
 * from MtfSystem and spawns the content in a fixed order; OnInitialized then pushes the current
 * points once, and each later MtfUpdatedPointsEvent rebuilds the sets and progress bar for the
 * tab's season type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Millennium;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
	public class MtfShippingGoalsTab : TabWidget<MtfScreenParameters>
	{
		private const int SET_SIZE = 3;

		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent ShippingSets;

		[SerializeField]
		[SlotConstrain(typeof(MtfMilestoneProgress))]
		protected SlotContent MilestoneProgress;

		[SerializeField]
		[SlotConstrain(typeof(InformationWidget))]
		protected InformationSlotContent MtfInfoBox;

		[SerializeField]
		private ImageParameters _success;

		[SerializeField]
		private ImageParameters _fail;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent RankingAction;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent SpaceportAction;

		[SerializeField]
		private TextStyleConfig _setHeaderStyle;

		[SerializeField]
		private LocalizationKey _pointsLocalizationKey;

		[SerializeField]
		private LocalizationKey _allianceEventInfoDesc;

		[SerializeField]
		private LocalizationKey _soloEventInfoDesc;

		private MtfSystem _mtfSystem;

		private LocalizationSystem _localizationSystem;

		protected override void Awake()
		{
			_mtfSystem = Systems.Get<MtfSystem>();
			_localizationSystem = Systems.Get<LocalizationSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			ShippingSets.Parameters.EntriesParameters = GetShippingSets();
			RankingAction.Parameters.Action = RankingClicked;
			SpaceportAction.Parameters.Action = SpaceportClicked;
			MtfInfoBox.Parameters.InfoButtonParameters.TableContent = GetInformationBoxContent();
			MtfInfoBox.Parameters.InfoButtonParameters.DialogDescriptionLocalized = _mtfSystem.Helper.GetConversionRateInfoLine(0);
			MtfInfoBox.Parameters.InfoButtonParameters.DialogDescription = Model.Type == MtfSeasonType.Alliance ? _allianceEventInfoDesc : _soloEventInfoDesc;

			// Sequence spawns one slot after another, base content first; the progress bar gets
			// fresh parameters built from the current points instead of its serialized ones.
			return Promise.Sequence(
				() => base.InitializeData(),
				() => SpawnContentInLayout(ShippingSets, ShippingSets.Parameters),
				() => SpawnContentInLayout(MtfInfoBox, MtfInfoBox.Parameters),
				() => SpawnContentInLayout(MilestoneProgress, new MtfMilestoneProgressParameters(
					_mtfSystem.GetCurrentPoints(Model.Type), Model.Type)),
				() => SpawnContentInLayout(RankingAction, RankingAction.Parameters),
				() => SpawnContentInLayout(SpaceportAction, SpaceportAction.Parameters)
			);
		}

		private void SpaceportClicked()
		{
			EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToSpaceport, 0));
		}

		private void RankingClicked()
		{
			_mtfSystem.ViewMtfLeaderboard(Model.Type);
		}

		private LabelWithImageParameters Params(string text, string spriteId = null)
		{
			return new LabelWithImageParameters(text, spriteId);
		}

		protected List<object> GetShippingSets()
		{
			List<object> result = new List<object>();

			// Rounds the current milestone down to the start of its window of SET_SIZE, e.g.
			// milestone 7 gives 6 and milestone 2 gives 0.
			int nextIndex = _mtfSystem.GetCurrentMilestone(Model.Type) - (_mtfSystem.GetCurrentMilestone(Model.Type) % SET_SIZE);

			// The window stops at the last milestone: once every one is reached, the current one is the count.
			int end = Math.Min(nextIndex + SET_SIZE, _mtfSystem.GetMilestones(Model.Type).Count);

			// Unless the window is the first, the previous window is shown too. With 10
			// milestones: current 7 gives 6..8, start moves to 3, so sets 3 to 8 are listed;
			// current 2 gives 0..2 only; with 9 milestones all reached, 9 gives start 9 and end 9,
			// start moves to 6, so only sets 6 to 8 appear.
			if (nextIndex > 0)
			{
				nextIndex -= SET_SIZE;
			}

			for (int i = nextIndex; i < end; i++)
			{
				result.Add(GetMilestoneShippingSet(i));
			}

			return result;
		}

		private MtfShippingSetParameters GetMilestoneShippingSet(int index)
		{
			List<MtfMilestoneWod> milestones = _mtfSystem.GetMilestones(Model.Type);

			MtfMilestoneWod set = milestones[index];

			MtfShippingSetParameters shipping = new MtfShippingSetParameters();

			var entries = new List<object>();

			for (int i = 0; i < set.RewardsConsumables.Count; i++)
			{
				MtfRewardWod reward = set.RewardsConsumables[i];

				// The same icon applies to every reward of the set: the success sprite once the
				// points reach the set's cumulative requirement, otherwise no icon.
				string statusIcon = _mtfSystem.GetCurrentPoints(Model.Type) >= set.CumulativePointsRequired ? _success.SpriteId : null;

				string quantity = _localizationSystem.Number(reward.Quantity);

				entries.Add(new MailDetailsItemListEntryParameters().Set((int)reward.TargetWodId, reward.Quantity, quantity, statusIcon));
			}

			shipping.Entries = entries;

			string milestone = _localizationSystem.Text(_pointsLocalizationKey, set.CumulativePointsRequired);

			LabelWithImageParameters header = new LabelWithImageParameters()
			{
				LabelParameters = new LabelParameters()
				{
					TextStyle = _setHeaderStyle
				}
			};

			header.SetText(milestone);

			shipping.Header = new LabelWithImageListEntryParameters()
			{
				LabelParameters = new List<LabelWithImageParameters>() { header }
			};

			return shipping;
		}

		/// <summary>
		/// Takes the alliance total for an alliance tab and the regional total for any other type.
		/// </summary>
		private void OnMtfOwnScoreUpdated(MtfUpdatedPointsEvent scoreUpdated)
		{
			if (Model.Type == MtfSeasonType.Alliance)
			{
				UpdateScorePoints(scoreUpdated.CurrentAlliancesPoints, Model.Type);
			}
			else
			{
				UpdateScorePoints(scoreUpdated.CurrentRegionalPoints, Model.Type);
			}
		}

		/// <summary>
		/// The sets are rebuilt from MtfSystem's own point count, so score only drives the progress
		/// bar; both slots must already be spawned for As&lt;&gt; to find their widgets, and the
		/// first call comes from OnInitialized.
		/// </summary>
		public void UpdateScorePoints(long score, MtfSeasonType type)
		{
			ShippingSets.Parameters.EntriesParameters = GetShippingSets();
			ShippingSets.As<EntryList>().UpdateData(ShippingSets.Parameters);

			MilestoneProgress.As<MtfMilestoneProgress>().UpdateData(new MtfMilestoneProgressParameters(score, type));
		}

		private List<object> GetInformationBoxContent()
		{
			List<MtfUnobtaniniumPoints> conversion = _mtfSystem.UnobtaniniumCoversionPoints;

			var entries = new List<object>();

			// Index 0 of the conversion table is skipped, so a table of n entries yields n - 1
			// rows.
			for (int i = 1; i < conversion.Count; i++)
			{
				MtfUnobtaniniumPoints item = conversion[i];

				entries.Add(new InformationDialogTableEntryParameters().Set(item.DeliverySize, item.PointsBonus));
			}

			return entries;
		}

		protected override void AddListeners()
		{
			this.Listeners().Add<MtfUpdatedPointsEvent>(OnMtfOwnScoreUpdated);

			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			// Clears every listener registered through this.Listeners(), not only the points
			// listener added above.
			this.Listeners().RemoveAll();

			base.RemoveListeners();
		}

		public override void OnInitialized()
		{
			base.OnInitialized();

			UpdateScorePoints(_mtfSystem.GetCurrentPoints(Model.Type), Model.Type);
		}
	}

	/// <summary>
	/// List entry for one milestone set: its header label spawned over an entry list of rewards.
	/// </summary>
	public class MtfShippingSet : ListEntry<MtfShippingSetParameters>
	{
		[SlotConstrain(typeof(LabelWithImageListEntry))]
		[SerializeField]
		protected LabelWithImageListEntrySlotContent Header;

		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent Entries;

		private LabelWithImageListEntryParameters HeaderParameters
		{
			get
			{
				// Falls back to the header parameters configured on the slot when the model
				// supplies none.
				return Model.Header ?? Header.Parameters;
			}
		}

		protected override IPromise InitializeData()
		{
			Entries.Parameters.EntriesParameters = Model.Entries;

			return Promise.Sequence(
				() => SpawnContentInLayout(Header, HeaderParameters),
				() => SpawnContentInLayout(Entries, Entries.Parameters)
			).Then(() => PostConstruct());
		}

		/// <summary>
		/// Runs after both slots are spawned, since the header's content must exist; height is
		/// header plus one row per entry, e.g. 40 + 60 × 3 = 220.
		/// </summary>
		private void PostConstruct()
		{
			float entryHeight = Entries.Parameters.EntryPrefab.GetComponent<LayoutElement>().preferredHeight;
			float headerHeight = Header.Content.GetComponent<LayoutElement>().preferredHeight;

			GetComponent<LayoutElement>().preferredHeight = headerHeight + (entryHeight * Model.Entries.Count);
		}

		/// <summary>
		/// Rebinds the entry list to Model.Entries and refreshes the spawned list before the base
		/// applies the parameters.
		/// </summary>
		public override void ApplyParameters(MtfShippingSetParameters parameters)
		{
			Entries.Parameters.EntriesParameters = Model.Entries;
			Entries.As<EntryList>().UpdateData(Entries.Parameters);

			base.ApplyParameters(parameters);
		}
	}

	/// <summary>
	/// Entries holds one MailDetailsItemListEntryParameters per reward as built by the tab.
	/// </summary>
	public class MtfShippingSetParameters : WidgetParameters
	{
		public LabelWithImageListEntryParameters Header;

		public List<object> Entries;
	}
}
