using UnityEngine;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.UI.Widgets.Labels;
using ElroRia.Millenium.UI.Widgets.Labels.Customization;

namespace ElroRia.Millenium.UI.Widgets.Screens
{
    /// <summary>
    /// ScreenTitleBarShop holds widgets for the default HC shop.
    /// </summary>
    public class ScreenTitleBarShop : ScreenTitleBarBase
    {
        [SerializeField]
        [SlotConstrain(typeof(TopHudHardCurrencyLabel))]
        protected TopHudHardCurrencyLabelSlotContent HardCurrency;
        /// <summary>
        /// Initializes the data model
        /// </summary>
        /// <returns>Promise that gets resolved when the topbar contents are spawned</returns>
        protected override IPromise InitializeData()
        {
            // The label gets the hard currency model before it is spawned.
            HardCurrency.Parameters.ResourceModel = Systems.Get<MillenniumStatsSystem>().HardCurrency;
            return Promise.All(base.InitializeData(), SpawnContentInLayout(HardCurrency, HardCurrency.Parameters));
        }
    }
}
