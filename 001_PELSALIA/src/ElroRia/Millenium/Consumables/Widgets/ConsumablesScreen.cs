/*
 * A tabbed consumables screen with a banner header; InitializeData settles once both the base tabs
 * and the header are spawned. Close shuts the screen only from the top-level ConsumablesTab, and
 * from a subcategory tab it calls that tab's OnCategoryEntryClick instead.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
    using ElroRia.Millenium.UI.Widgets.Banners;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ConsumablesScreen : ScreenWithTabs<ConsumablesScreenParamters>
    {
        [SerializeField, SlotConstrain(typeof(Banner))]
        protected BannerSlotContent Header;

        protected override IPromise InitializeData()
        {
            return Promise.All
            (
                base.InitializeData(),
                SpawnContentInLayout(Header, Header.Parameters)
            );
        }

        public override void Close()
        {
            // When any other tab type is active, Close does nothing.
            if (ActiveITab is ConsumablesTab)
            {
                base.Close();
            }
            else if (ActiveITab is ConsumablesSubCategoriesTab)
            {
                var tab = (ConsumablesSubCategoriesTab)ActiveITab;
                tab.OnCategoryEntryClick();
            }
        }
    }
}
