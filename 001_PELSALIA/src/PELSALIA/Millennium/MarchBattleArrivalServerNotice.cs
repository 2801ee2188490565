/*
 * Wraps each march battle arrival notice, unchanged, in a BattleResultServerEvent and sends it. No
 * field of the notice is read here.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MarchBattleArrivalServerNotice : ServerNotice<MarchBattleArrivalNotice>
    {
        public MarchBattleArrivalServerNotice() : base(186)
        {
        }

        public override void ProcessNotice(MarchBattleArrivalNotice response)
        {
            EventsManager.SendEvent(new BattleResultServerEvent(response));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
