/*
 * Sends a march that joins a rally attacking a base. The constructor copies the owning base,
 * target march, units and aggressive flag from ISendMarchData. A reply without error publishes the
 * new march, the full unit list and the shield time. Error replies are passed to
 * MarchHelper.HandleError with this command's message id.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches.Rallies;
using Com.Elroria.Millennium.Protobuf.Marches;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using PELSALIA.Millennium.Network;

namespace PELSALIA.Millennium
{
public class SendParticipateInRallyAttackBaseMarchCommand : ClientServerCommand<SendParticipateInRallyAttackBaseMarchRequest, SendParticipateInRallyAttackBaseMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendParticipateInRallyAttackBaseMarchCommand(ISendMarchData data)
        : base(128)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        // The march to join is named only by TargetMarchId.
        Request.TargetMarchId = data.TargetMarchId;
        Request.UnitList = data.UnitList;
        // Unlike most of the other send commands, no hero id is set here.
        Request.ShouldBeAggressive = data.Aggressive;
    }

    public override void ProcessResponse(SendParticipateInRallyAttackBaseMarchResponse response)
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
