using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Passes the whole delivery march report on unchanged as a client event.
    /// </summary>
    public class DeliveryMarchReportServerNotice : ServerNotice<DeliveryMarchReportNotice>
    {
        public DeliveryMarchReportServerNotice() : base(162)
        {

        }

        public override void ProcessNotice(DeliveryMarchReportNotice response)
        {
            EventsManager.SendEvent(new DeliveryMarchReportEvent().Set(response));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
