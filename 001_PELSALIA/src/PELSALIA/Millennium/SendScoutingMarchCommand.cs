/*
 * Sends a scouting march to either a base or a march. The constructor chooses the target from the
 * send data. A reply without error publishes the new march, a stats update and the shield time; no
 * unit list is sent, because the request carries no units. Errors go to MarchHelper.HandleError.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium.Network;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Assets.ElroRia.Millenium.Scripts.Network.Events;

namespace PELSALIA.Millennium
{
public class SendScoutingMarchCommand : ClientServerCommand<SendScoutingMarchRequest, SendScoutingMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendScoutingMarchCommand(ISendMarchData data)
        : base(174)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;

        // A TargetMarchId of 0 means the target is a base, so TargetBaseId takes
        // TargetWorldMapObjectId; otherwise it is 0. For example, march id 0 with object id 42
        // sends base 42 and march 0, while march id 9 sends base 0 and march 9.
        Request.TargetBaseId = data.TargetMarchId == 0 ? data.TargetWorldMapObjectId : 0;
        Request.TargetMarchId = data.TargetMarchId;
    }

    public override void ProcessResponse(SendScoutingMarchResponse response)
    {
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
        }
        else
        {
            marchSystem.MarchHelper.HandleError(response.Error, MessageId, _sendMarchData);
        }
    }

    public override void ProcessMockResponse()
    {
    }
}
}
