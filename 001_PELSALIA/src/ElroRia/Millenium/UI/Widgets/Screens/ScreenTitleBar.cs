using UnityEngine;
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.UI.Widgets.Buttons;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Millenium.Tracking;

namespace ElroRia.Millenium.UI.Widgets.Screens
{
    /// <summary>
    /// ScreenTitleBar holds default widgets for screen header info.
    /// </summary>
    public class ScreenTitleBar : ScreenTitleBarBase
    {
        [SerializeField]
        [SlotConstrain(typeof(TopHudButtonWidget))]
        protected TopHudButtonSlotContent HardCurrency;
        [SerializeField] private AssetReference _hcShopScreen;

        /// <summary>
        /// Initializes the data model
        /// </summary>
        /// <returns>Promise that gets resolved when the topbar contents are spawned</returns>
        protected override IPromise InitializeData()
        {
            // The currency model and click action are assigned before spawning so the button is
            // created with them.
            HardCurrency.Parameters.ResourceModel = Systems.Get<MillenniumStatsSystem>().HardCurrency;
            HardCurrency.Parameters.Action = HardCurrencyAction;
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(HardCurrency, HardCurrency.Parameters));
        }

        /// <summary>
        /// Opens the hard currency shop
        /// </summary>
        private void HardCurrencyAction()
        {
            // A tracking event is sent before the shop screen opens.
            EventsManager.SendEvent(new ShopClickTrackingEvent(ShopClickSource.ScreenTitle));
            EventsManager.SendEvent(new OpenScreen().Set(_hcShopScreen.AssetName));
        }

        /// <summary>
        /// Set the the action of the hard currency button
        /// </summary>
        public void SetHardCurrencyAction(Action onHardCurrency)
        {
            // Replaces the action on the spawned button; the button must already be spawned.
            HardCurrency.As<TopHudButtonWidget>().SetAction(onHardCurrency);
        }
    }
}
