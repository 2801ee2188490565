/*
 * Hosts the hero customization content under a title bar. It spawns both slots along with the base
 * screen's own data. The title can only be set in OnInitialized, after the title bar instance
 * exists.
 */
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Screens.HeroCustomize
{
    public class HeroCustomizeScreen : ScreenWidget<ScreenParameters>
    {
		[SerializeField, SlotConstrain(typeof(ScreenTitleBar))] protected SlotContent TitleBar;
		[SerializeField, SlotConstrain(typeof(HeroCustomizeContent))] protected SlotContent Content;
        
		[SerializeField] private LocalizationKey ScreenTitle;

        protected override IPromise InitializeData()
        {
			return Promise.All(
				SpawnContentInLayout(TitleBar, null),
				SpawnContentInLayout(Content, null),
			    base.InitializeData()
			);
		}

        public override void OnInitialized()
        {
            // The title bar was spawned with null parameters, so this call is where its localized
            // title text is set.
            TitleBar.As<ScreenTitleBar>().SetTitle(ScreenTitle.Text());
            
            base.OnInitialized();
        }
	}
}
