/*
 * Wraps a single DeliveryMarchReportNotice so it can be raised as a GameEvent. Set stores it and
 * returns the event for chaining.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class DeliveryMarchReportEvent : GameEvent
    {
        public DeliveryMarchReportNotice DeliveryMarchReport { get; private set; }

        public DeliveryMarchReportEvent Set(DeliveryMarchReportNotice deliveryMarchReport)
        {
            DeliveryMarchReport = deliveryMarchReport;
            return this;
        }
    }
}
