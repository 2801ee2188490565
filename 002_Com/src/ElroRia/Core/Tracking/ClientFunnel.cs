namespace Elroria.Core.Tracking
{
    /// <summary>
    /// A step of the client funnel (loading steps, dialogs, tutorial steps, play time).
    /// </summary>
    public class ClientFunnel : TrackingEvent
    {
        public override int EventId => ClientFunnelConstants.EVENT_ID;

        public int GameId;
        public int NetworkId;
        public int ZoneId;
        public int InstanceId;
        public long PlayerId;
        public string Account_hash;
        public int Session_count;
        public string Session_type;
        public string Game_state;
        public string Funnel_state_name;
        public string Client_version;
        public int Client_timestamp;
    }
}
