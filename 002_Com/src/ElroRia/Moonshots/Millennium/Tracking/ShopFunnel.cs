/*
 * A tracking event for one step of the shop funnel, with its id taken from ShopFunnelConstants.
 * Device, platform and store are plain ints here, not the enums that ShopLoaded uses.
 */
using Elroria.Core.Tracking;

namespace ElroRia.Moonshots.Millennium.Tracking
{
    public class ShopFunnel : TrackingEvent
    {
        public override int EventId => ShopFunnelConstants.EVENT_ID;

        public int GameId;
        public int ZoneId;
        public int NetworkId;
        public int InstanceId;
        /// <summary>
        /// PlayerId is a long here, as in CoreTrackingSystem, while the other events in these files
        /// hold it as a string.
        /// </summary>
        public long PlayerId;
        public string Account_hash;
        public int Device_id;
        public int Client_timestamp;
        public int Platform_id;
        public int Store_id;
        public int Shop_id;
        public string Shop_step_name;
        public int Shop_step_count_session;
        public int Session_length_ms;
        public string Client_version;
        public string Client_language_code;
        public string Connection_type_name;
    }
}
