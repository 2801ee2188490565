/*
 * Sends a march to reinforce another march. The constructor fills the request from ISendMarchData,
 * including the hero and the aggressive flag. A reply without error publishes the new march, the
 * full unit list and the shield time. An error reply goes to MarchHelper.HandleError, which also
 * receives the original send data.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using PELSALIA.Millennium.Network;

namespace PELSALIA.Millennium
{
public class SendReinforceMarchCommand : ClientServerCommand<SendReinforceMarchRequest, SendReinforceMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendReinforceMarchCommand(ISendMarchData data)
        : base(83)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        // The march being reinforced is named only by TargetMarchId; no position is sent.
        Request.TargetMarchId = data.TargetMarchId;
        Request.UnitList = data.UnitList;
        Request.ShouldBeAggressive = data.Aggressive;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(SendReinforceMarchResponse response)
    {
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            // The units are flagged ListIsComplete, so the list replaces what the client holds.
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UnitList, ServerListCompleteState.ListIsComplete));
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
