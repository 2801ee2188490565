/*
 * Builds a profile view of the player's own hero inside a tab: initialization reads the player id
 * and name from the account system and the hero's name, display level and visual id from the hero
 * system, then spawns the profile widget with them. Activating and deactivating the tab shows and
 * hides that widget.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Millenium.Hero.UI.Widgets;

using ElroRia.Moonshots.Shared;

using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Tabs
{
	public class HeroProfileTab: TabWidget<HeroScreenParameters>
	{
		[SerializeField, SlotConstrain(typeof(HeroProfileWidget))]
		protected SlotContent HeroProfile;

		private HeroSystem _heroSystem;

		protected override IPromise InitializeData()
		{
			_heroSystem = Systems.Get<HeroSystem>();

			string playerName = Systems.Get<AccountSystem>().PlayerName;
            
			HeroProfileWidgetParameters profileWidgetParameters = new HeroProfileWidgetParameters
			{ 
				PlayerId = Systems.Get<AccountSystem>().PlayerId,
				IsMyHero = true,
				PlayerName = playerName,
				HeroName = _heroSystem.Name,
				DisplayLevel = _heroSystem.DisplayLevel,
				VisualId = _heroSystem.VisualWodId
			};

			// The tab only finishes initializing once both the base initialization and the profile
			// widget spawn resolve. Activate and Deactivate rely on that spawned widget existing.
			return Promise.All(base.InitializeData(),
							   SpawnContentInLayout(HeroProfile, profileWidgetParameters));
		}

		public override IPromise Activate()
		{
			HeroProfile.As<HeroProfileWidget>().Visible = true;
			return base.Activate();
		}

		public override void Deactivate()
		{
			HeroProfile.As<HeroProfileWidget>().Visible = false;
			base.Deactivate();
		}
	}
}
