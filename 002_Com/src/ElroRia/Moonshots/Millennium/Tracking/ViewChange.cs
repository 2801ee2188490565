/*
 * A tracking event for a change of game view and map, with its id taken from ViewChangeConstants.
 */
using Elroria.Core.Tracking;

namespace ElroRia.Moonshots.Millennium.Tracking
{
    public class ViewChange : TrackingEvent
    {
        public override int EventId => ViewChangeConstants.EVENT_ID;

        public int GameId;
        public string Game_view_name;
        public string Game_map_name;
        public string PlayerId;
        public int ZoneId;
        public int Timestamp;
        public int Loadingtime;
    }
}
