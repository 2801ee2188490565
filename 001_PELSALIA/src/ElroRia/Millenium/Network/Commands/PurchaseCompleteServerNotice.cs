/*
 * Applies a completed purchase on the client. The updated stats and inventory events are sent
 * before the event naming the purchased offer id. The offer list and its reset countdown are
 * refreshed only when the notice includes available offers.
 */
using Com.Elroria.Millennium.Protobuf.Payment;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class PurchaseCompleteServerNotice : ServerNotice<PurchaseComplete>
    {
        public PurchaseCompleteServerNotice() : base(137)
        {

        }

        public override void ProcessNotice(PurchaseComplete response)
        {
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
            EventsManager.SendEvent(new ServerOfferPurchasedEvent().Set(response.PurchasedOfferWodId));
            
            if (response.OffersAvailable != null)
            {
                EventsManager.SendEvent(new ServerOffersUpdatedEvent().Set(response.OffersAvailable.OfferList, response.OffersAvailable.SecondsUntilReset));
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
