/*
 * Sends a march to defend another base. The constructor copies the owning base, target base, units
 * and the Aggressive flag from ISendMarchData. A reply without error publishes the new march, the
 * full unit list and the shield time. An error reply goes to MarchHelper.HandleError together with
 * the original data.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;

namespace PELSALIA.Millennium
{
public class SendDefendBaseMarchCommand : ClientServerCommand<SendDefendBaseRequest, SendDefendBaseResponse>
{
    private ISendMarchData _sendMarchData;

    public SendDefendBaseMarchCommand(ISendMarchData data)
        : base(87)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        Request.TargetBase = data.TargetPosition;
        Request.UnitList = data.UnitList;
        // Aggressive is mapped to IsTargetUnderAttack here, while other send commands map the same
        // flag to ShouldBeAggressive.
        Request.IsTargetUnderAttack = data.Aggressive;
    }

    public override void ProcessResponse(SendDefendBaseResponse response)
    {
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UnitList, Network.ServerListCompleteState.ListIsComplete));
            EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
        }
        else
        {
            // No events are sent on this path.
            marchSystem.MarchHelper.HandleError(response.Error, MessageId, _sendMarchData);
        }
    }

    public override void ProcessMockResponse()
    {
    }
}
}
