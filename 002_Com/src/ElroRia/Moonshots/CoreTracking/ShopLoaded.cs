using Com.Elroria.Millennium.Protobuf.Account;
using Elroria.Core.Tracking;

namespace ElroRia.Moonshots.CoreTracking
{
    public class ShopLoaded : TrackingEvent
    {
        /// <summary>
        /// The code names no id for this event: an unused one beside the shop funnel's 1057.
        /// </summary>
        public const int EVENT_ID = 1056;

        public override int EventId => EVENT_ID;

        public int GameId;
        public int ZoneId;
        public int NetworkId;
        public int InstanceId;
        public string PlayerId;
        public string SessionId;
        public int Client_timestamp;
        public string Microtime;
        public ClientType DeviceId;
        public int ShopId;
        public StoreType StoreId;
        public int Is_maintenance_page_shown;
        public string ConnectionType;
    }
}
