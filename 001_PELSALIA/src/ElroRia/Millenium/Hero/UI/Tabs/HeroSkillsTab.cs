/*
 * Drives the hero skill tab, which has a skill-points information panel, a skill tree and a
 * details panel for the selected skill. Initialization spawns the details and information panels,
 * then hides the details. The skill tree is spawned only when the tab is activated. Selecting a
 * skill records its id and shows its details. A hero update re-shows those details and refreshes
 * the skill-point text. The title also embeds the available skill points.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.SkillTree;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Moonshots.Shared;

using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Tabs
{
	public class HeroSkillsTab : TabWidget<HeroScreenParameters>
	{
		[SerializeField, SlotConstrain(typeof(InformationWidget))]
		protected InformationSlotContent Information;

		[SerializeField, SlotConstrain(typeof(HeroSkillDetailsWidget))]
		protected SlotContent SkillDetails;

		[SerializeField, SlotConstrain(typeof(HeroSkillTreeWidget))]
		protected SkillTreeSlotContent SkillTree;

		public override string Title { get { return _locKeyTitle.Text(Systems.Get<HeroSystem>().AvailableSkillPoints); } }

		private HeroSystem _heroSystem;
		/// <summary>
		/// Id of the skill whose details are shown. It is -1 when nothing is shown, so hero updates
		/// do not open the details panel.
		/// </summary>
		private int _skillDisplayWodId;

		protected override IPromise InitializeData()
		{
			_heroSystem = Systems.Get<HeroSystem>();
			SkillTree.Parameters.TreeStructure =
				Systems.Get<UnlockTreeSystem>().TreeStructures[UnlockTreeStructureType.HERO_SKILL];

			Information.Parameters.InfoButtonParameters.TableContent = _heroSystem.GetHeroSkillInformationTableEntries();

			// PostInit runs only after all three promises resolve, so the details content instance
			// exists when it is deactivated.
			return Promise.All(SpawnContentInLayout(SkillDetails),
						       SpawnContentInLayout(Information, Information.Parameters),
							   base.InitializeData()).Then(PostInit);
		}

		public override void OnInitialized()
		{
			UpdateSkillPointText();
			base.OnInitialized();
		}

		private void PostInit()
		{
			HideSkillDetails();
		}

		protected override void AddListeners()
		{
			EventsManager.AddListener<HeroUpdatedEvent>(OnHeroUpdatedEvent);
			EventsManager.AddListener<HeroSkillSelectedEvent>(OnHeroSkillSelectedEvent);

			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			EventsManager.RemoveListener<HeroUpdatedEvent>(OnHeroUpdatedEvent);
			EventsManager.RemoveListener<HeroSkillSelectedEvent>(OnHeroSkillSelectedEvent);

			base.RemoveListeners();
		}

		protected void OnHeroUpdatedEvent(HeroUpdatedEvent eventData)
		{
			// Re-showing the stored skill makes the details reflect the hero's new state after an
			// update.
			if (_skillDisplayWodId != -1)
			{
				ShowSkillDetails(_skillDisplayWodId);
			}

			UpdateSkillPointText();
		}

		protected void UpdateSkillPointText()
		{
			// The information label's loc id is formatted with the current skill point count, so
			// the text tracks the hero after each update.
			string formattedHeroSkillPoints = Systems.Get<LocalizationSystem>().Text(Information.Parameters.LabelParameters.LocId, _heroSystem.AvailableSkillPoints);
			Information.As<InformationWidget>().SetLocalizedText(formattedHeroSkillPoints);
		}

		protected void ShowSkillDetails(int skillWod)						
		{
			_skillDisplayWodId = skillWod;
			SkillDetails.As<HeroSkillDetailsWidget>().ShowWidget(_skillDisplayWodId);
		}

		protected void OnHeroSkillSelectedEvent(HeroSkillSelectedEvent eventData)
		{
			ShowSkillDetails(eventData.SelectedHeroCharacteristicId);
		}

		protected void HideSkillDetails()
		{
			_skillDisplayWodId = -1;
			SkillDetails.contentInstance.gameObject.SetActive(false);
		}

		public override IPromise Activate()
		{
			// The skill tree is spawned on every activation, and base activation waits until it is
			// in place.
			return SpawnContentInLayout(SkillTree, SkillTree.Parameters)
				.Then(base.Activate);
		}
	}
}
