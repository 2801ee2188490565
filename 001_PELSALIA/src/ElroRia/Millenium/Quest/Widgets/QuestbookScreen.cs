/*
 * Builds the questbook screen from four slot contents: the information panel, title bar, banner
 * and questbook content. Each slot is constrained to one widget type. Initialization finishes only
 * when the base screen's own data setup and all four spawns have resolved through Promise.All.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Banners;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestbookScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;
        
        [SerializeField] 
        [SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;

        [SerializeField]
        [SlotConstrain(typeof(QuestbookScreenContent))]
        protected SlotContent QuestbookScreenContent;
        
        [SerializeField]
        [SlotConstrain(typeof(Banner))]
        protected BannerSlotContent Banner;

        protected override IPromise InitializeData()
        {
            // The questbook content slot is spawned without parameters, while the other three pass
            // their serialized Parameters.
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(Information, Information.Parameters),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(Banner, Banner.Parameters),
                SpawnContentInLayout(QuestbookScreenContent));
        }
    }
}
