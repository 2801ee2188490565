/*
 * Reward-dialog handler that, on confirmation while the current mining rig matches the configured
 * WOD id, refreshes offers and then shows the shop interstitial if the starter pack is active.
 * Declining and custom entries do nothing.
 */
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Payments.Events;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class OneTimeRewardMiningRigLevelUpAndStarterPackHandler : MonoBehaviour, IOneTimeRewardTriggerHandler
    {
        [SerializeField] private string _trigger;
        [SerializeField] private WodIdAsset _checkedMiningRigLevelWodId;

        public string Trigger => _trigger;
        
        public void OnAffirmativePressed(OneTimeRewardDialogParameters parameters) {
            
            MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            int buildingId = buildingSystem.GetCurrentMiningRigWodId();
            if (buildingId == _checkedMiningRigLevelWodId.Id) {
                MillenniumPaymentsSystem paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
                // An already active starter pack ends the flow here, so the interstitial only
                // follows a refresh that makes the pack active.
                if (paymentsSystem.IsStarterPackActive)
                {
                    return;
                }
                
                // Registered before the query is sent, so an offers update raised during the send
                // is still caught.
                this.Listeners().Add<OffersUpdatedEvent>(OnRetrieveNewOffers);
                EventsManager.SendEvent<OffersAvailableQueryEvent>();
            }
        }

        private void OnRetrieveNewOffers(OffersUpdatedEvent offersUpdatedEvent) {
            // Removes itself first, so only the first offers update after a confirmation is
            // handled.
            this.Listeners().Remove<OffersUpdatedEvent>(OnRetrieveNewOffers);
            
            MillenniumPaymentsSystem paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            if (paymentsSystem.IsStarterPackActive)
            {
                EventsManager.SendEvent<ShowShopInterstitialEvent>();    
            }
        }

        public void OnNegativePressed(OneTimeRewardDialogParameters model) {
            
        }

        public void UpdateCustomEntries(ref OneTimeRewardDialogParameters parameters, ServerOneTimeRewardGrantedEvent eventData) {
           
        }
    }
}
