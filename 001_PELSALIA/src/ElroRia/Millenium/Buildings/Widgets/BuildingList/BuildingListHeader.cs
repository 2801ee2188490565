/*
 * Spawns the list header's icon, information button, level background and description slots in
 * parallel, each with the Parameters already stored on its slot. It reads nothing from its model
 * and fills no parameters itself, so the slot contents must be configured beforehand.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Screens.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings.Widgets.BuildingList
{
    public class BuildingListHeader : Widget<BuildingScreenHeaderParameters>
    {
        [SerializeField] [SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Icon;

        [SerializeField] [SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent Description;

        [SerializeField] [SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent LevelBackground;
        
        [SerializeField] [SlotConstrain(typeof(InformationButton))] protected InformationButtonSlotContent Information;

        protected override IPromise InitializeData()
        {
            return Promise.All(
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(Information, Information.Parameters),                
                SpawnContentInLayout(LevelBackground, LevelBackground.Parameters),
                SpawnContentInLayout(Description, Description.Parameters)
            );
        }
    }
}
