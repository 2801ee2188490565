/*
 * Payment-shop click tracking event; StoreId and DeviceId are enums, so Serialize sends their
 * member names, and the using directive brings in ClientType; every field name is a form key.
 */
using Com.Elroria.Millennium.Protobuf.Account;

namespace Elroria.Core.Tracking
{
    public class GamePaymentshopClick : TrackingEvent
    {
        public override int EventId => GamePaymentshopClickConstants.EVENT_ID;

        public int GameId;
        public int ZoneId;
        public int NetworkId;
        public int InstanceId;
        public string SessionId;
        public string PlayerId;
        public StoreType StoreId;
        public string ConnectionType;
        public int Client_timestamp;
        public int ClickSourceId;
        public int Event_mapping_version;
        public ClientType DeviceId;
    }
}
