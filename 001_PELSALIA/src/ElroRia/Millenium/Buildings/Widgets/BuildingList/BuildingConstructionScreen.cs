/*
 * Builds the construction screen for one building. It spawns the title bar, a BuildingHeader and
 * the construction content in parallel with the base screen data. Once everything is initialized,
 * it sets the title to the building's name and activates the construction content as a tab.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.UI.Widgets.Screens.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings.Widgets.BuildingList
{
    public class BuildingConstructionScreen : ScreenWidget<BuildingConstructionScreenParameters>
    {
        [SerializeField] [SlotConstrain(typeof(ScreenTitleBar))] protected SlotContent TitleBar;

        [SerializeField] [SlotConstrain(typeof(BuildingHeader))] protected SlotContent Header;

        [SerializeField] [SlotConstrain(typeof(Widget))] protected SlotContent BuildingConstruction;

        protected override IPromise InitializeData()
        {
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, null),
                SpawnContentInLayout(Header, new BuildingScreenHeaderParameters().Set(Model.BuildingSlotId, Model.BuildingId)),
                SpawnContentInLayout(BuildingConstruction, Model));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // The construction content must implement ITabWidget, because it is cast and activated
            // right after the title is set.
            TitleBar.As<ScreenTitleBar>().SetTitle(Systems.Get<BuildingSystem>().GetName(Model.BuildingId));
            (BuildingConstruction.As<Widget>() as ITabWidget).Activate();
        }
    }
}
