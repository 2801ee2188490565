/*
 * Event bundling two second counts and a list of quantities for the next scan cost.
 * SecondsUntilNextRenewal is an int while SecondsUntilNextFreeScan is a long, so only the latter
 * holds values beyond int range.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class ServerProspectingUpdateEvent : GameEvent
    {
        public int SecondsUntilNextRenewal { get; private set; }
        public List<Quantity> NextScanCost { get; private set; }
        public long SecondsUntilNextFreeScan { get; private set; }

        public ServerProspectingUpdateEvent Set(int secondsUntilNextRenewal, List<Quantity> nextScanCost, long secondsUntilNextFreeScan)
        {
            SecondsUntilNextRenewal = secondsUntilNextRenewal;
            NextScanCost = nextScanCost;
            SecondsUntilNextFreeScan = secondsUntilNextFreeScan;
            return this;
        }
    }
}
