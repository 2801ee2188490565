/*
 * Checkout tracking event: TrackingEvent.Serialize sends each public field below as a form field
 * under its exact name, so renaming a field renames what the tracking server receives.
 */
namespace Elroria.Core.Tracking
{
    public class CheckOut : TrackingEvent
    {
        public override int EventId => CheckOutConstants.EVENT_ID;

        public int GameId;
        public int ZoneId;
        public int NetworkId;
        public int InstanceId;
        public string Microtime;
        public int Client_timestamp;
        public int ShopId;
        public int RegionId;
        public int Event_mapping_version;
        public int OrderId;
        public string SessionId;
        public string PlayerId;
    }
}
