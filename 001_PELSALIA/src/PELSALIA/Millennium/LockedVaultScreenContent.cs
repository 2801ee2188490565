/*
 * Lets the locked vault screen send the player to the shop. When its button is clicked, it records
 * a vault shop click, opens the shop screen with tabs and closes the locked vault screen.
 */
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class LockedVaultScreenContent: Widget<WidgetParameters>
    {
        [SerializeField] DefaultButtonSlotContentBehaviour _button;
        [SerializeField] AssetReference _hCShopScreen;
        [SerializeField] AssetReference _lockedVaultScreen;
        
        protected override IPromise InitializeData()
        {
            // Only the button's action has to be set, so nothing is awaited and an already
            // resolved promise is returned.
            _button.SlotParameters.Action = OnButtonClicked;
            return Promise.Resolved();
        }
        void OnButtonClicked()
        {
            EventsManager.SendEvent(new ShopClickTrackingEvent(ShopClickSource.Vault));
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(_hCShopScreen.AssetName));
            EventsManager.SendEvent<CloseScreen>(new CloseScreen().Set(_lockedVaultScreen.AssetName));
        }
    }
}
