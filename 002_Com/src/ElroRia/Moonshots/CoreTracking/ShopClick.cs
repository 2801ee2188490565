using Elroria.Core.Tracking;

namespace ElroRia.Moonshots.CoreTracking
{
    public class ShopClick : TrackingEvent
    {
        /// <summary>
        /// The code names no id for this event: an unused one beside the shop funnel's 1057.
        /// </summary>
        public const int EVENT_ID = 1055;

        public override int EventId => EVENT_ID;

        public int GameId;
        public int ZoneId;
        public int NetworkId;
        public int InstanceId;
        public string PlayerId;
        public string SessionId;
        public string Microtime;
        public int ShopId;
        public int ClickSourceId;
        public string ParamType;
        public string ParamValue;
        public int Date;
    }
}
