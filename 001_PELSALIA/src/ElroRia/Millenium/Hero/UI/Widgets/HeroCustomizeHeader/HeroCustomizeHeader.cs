/*
 * Header for hero customization that spawns the hero's portrait, name, level label and experience
 * bar from the hero system. It refreshes all four when a HeroUpdatedEvent arrives. The portrait
 * keeps its aspect ratio while the header is initialized, and that setting is undone on Dispose.
 * Callers can preview an experience gain on the bar's prediction slider.
 */
using ElroRia.Millenium.Hero.Events;
using ElroRia.Moonshots.Shared;

using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Widgets.HeroCustomizeHeader
{
	public class HeroCustomizeHeader : Widget<WidgetParameters>
	{
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent HeroPortrait;

		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Name;

		[SerializeField, SlotConstrain(typeof(ExperienceProgressBar))]
		protected SlotContent ExperienceBar;

		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Level;

		protected override IPromise InitializeData()
		{
			HeroSystem heroSystem = Systems.Get<HeroSystem>();

			HeroPortrait.Parameters.SpriteId = heroSystem.GetHeroPortrait(heroSystem.VisualWodId);
			Name.Parameters.Text = heroSystem.Name;
			// The level is formatted as a number with 0 decimal places.
			Level.Parameters.Text = Systems.Get<LocalizationSystem>().Number(heroSystem.DisplayLevel, 0);

			return Promise.All(SpawnContentInLayout(HeroPortrait, HeroPortrait.Parameters),
							   SpawnContentInLayout(Name, Name.Parameters),
							   SpawnContentInLayout(ExperienceBar, heroSystem.GetHeroExperienceBarParameters),
							   SpawnContentInLayout(Level, Level.Parameters));
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			EventsManager.AddListener<HeroUpdatedEvent>(OnHeroUpdated);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			EventsManager.RemoveListener<HeroUpdatedEvent>(OnHeroUpdated);
		}

		private void OnHeroUpdated(HeroUpdatedEvent eventData)
		{
			HeroSystem heroSystem = Systems.Get<HeroSystem>();
			
			Level.As<LabelWidget>().SetText(Systems.Get<LocalizationSystem>().Number(heroSystem.DisplayLevel, 0));
			ExperienceBar.contentInstance.UpdateData(heroSystem.GetHeroExperienceBarParameters);
			Name.As<LabelWidget>().SetText(heroSystem.Name);
			// The image widget takes its sprite from Parameters, so the new id is stored before
			// UpdateData applies it.
			HeroPortrait.Parameters.SpriteId = heroSystem.GetHeroPortrait(heroSystem.VisualWodId);
			HeroPortrait.As<ImageWidget>().UpdateData(HeroPortrait.Parameters);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			HeroPortrait.As<ImageWidget>().SetPreserveAspect(true);
		}

		public override void Dispose()
		{
			HeroPortrait.As<ImageWidget>().SetPreserveAspect(false);
			base.Dispose();
		}

		public void UpdateConsumableProgression(long expToBeAdded)
		{
			long totalExpGain = expToBeAdded;
			// The expected gain is turned into a fraction toward the next level. The bar ignores
			// it at max level.
			ExperienceBar.As<ExperienceProgressBar>().SetPredictedSlider((float)Systems.Get<HeroSystem>().GetPercentToNextLevel(totalExpGain));	
		} 
	}
}
