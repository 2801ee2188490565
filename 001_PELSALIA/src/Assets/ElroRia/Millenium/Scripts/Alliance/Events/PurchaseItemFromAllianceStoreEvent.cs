/*
 * Two events carry an alliance id and a Quantity item, one for a purchase from the alliance store
 * and one for a purchase from the alliance catalog. Each is filled through a chaining Set call
 * that stores both values and returns the same instance, so a sender can build and send the event
 * in one expression.
 */
using ElroRia.Moonshots.Shared;

using Com.Elroria.Millennium.Protobuf.Commons;


namespace Assets.ElroRia.Millenium.Scripts.Alliance.Events
{
    //New event for purchasing item in Alliance Store
    #region Enter_DeliverAllianceStoreItemMessage(RequestScripts) DeliverAllianceStoreItemMessage(RequestScripts)
    public class PurchaseItemFromAllianceStoreEvent : GameEvent
    {
        public long AllianceId { get; set; }
        public Quantity Item { get; set; }
        
        public PurchaseItemFromAllianceStoreEvent Set(long allianceId, Quantity item)
        {
            AllianceId = allianceId;
            Item = item;
            return this;
        }
    }
    #endregion Exit_DeliverAllianceStoreItemMessage(RequestScripts) DeliverAllianceStoreItemMessage(RequestScripts)

    #region Enter_DeliverAllianceCatalogItemMessage(RequestScripts) DeliverAllianceCatalogItemMessage(RequestScripts)
    /// <summary>
    /// This event has the same shape as the store event, so only the event type tells the two
    /// purchases apart.
    /// </summary>
    public class PurchaseItemFromAllianceCatalogEvent : GameEvent
    {
        public long AllianceId { get; set; }
        public Quantity Item { get; set; }

        public PurchaseItemFromAllianceCatalogEvent Set(long allianceId, Quantity item)
        {
            AllianceId = allianceId;
            Item = item;
            return this;
        }
    }
    #endregion Exit_DeliverAllianceCatalogItemMessage(RequestScripts) DeliverAllianceCatalogItemMessage(RequestScripts)


}
