/*
 * Shows another player's hero profile under a localized title bar, with an information line that
 * names the player. Every profile field is copied from the screen parameters, and IsMyHero is set
 * to false so the widget treats the hero as not owned. The layout's background image is turned off
 * once the screen is initialized and turned back on in Dispose.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Screens
{
    public class OtherPlayerHeroProfileScreen : ScreenWidget<OtherPlayerHeroProfileScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBar))] protected SlotContent TitleBar;
		[SerializeField, SlotConstrain(typeof(HeroProfileWidget))] protected SlotContent HeroProfile;
		[SerializeField, SlotConstrain(typeof(PELSALIA.Millennium.InformationWidget))] protected InformationSlotContent Information;

		[SerializeField] protected LocalizationKey TitleLocKey;

		protected override IPromise InitializeData()
        {
			var profileData = new HeroProfileWidgetParameters
			{
				PlayerProfileData = Model.PlayerProfileData,
				PlayerId = Model.PlayerId,
				IsMyHero = false,
				PlayerName = Model.PlayerName,
				HeroName = Model.HeroName,
				DisplayLevel = Model.HeroLevel,
				VisualId = Model.HeroVisualId,
			};

			var titleParameters = new StringParameters
			{
				Text = Systems.Get<LocalizationSystem>().Text(TitleLocKey),
			};

			// Localizes the information label with the player name as a format argument, and
			// writes the result into the parameters before they are used to spawn the slot.
			Information.Parameters.LabelParameters.LocalizedText =  Systems.Get<LocalizationSystem>().Text(Information.Parameters.LabelParameters.LocId, Model.PlayerName);

			return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, titleParameters),
                SpawnContentInLayout(HeroProfile, profileData),
                SpawnContentInLayout(Information, Information.Parameters)
                );
        }

		public override void OnInitialized()
        {
            SetBackgroundVisible(false);
            
            base.OnInitialized();
        }

		public override void Dispose()
        {
            SetBackgroundVisible(true);
            
            base.Dispose();
        }

		private void SetBackgroundVisible(bool visible)
		{
			// Skips quietly when the layout has no ImageMoonshots component, so layouts without a
			// background image still work.
			var background = _layoutInstance.GetComponent<ImageMoonshots>();
			if (background != null)
			{
				background.enabled = visible;
			}
        }
    }
}
