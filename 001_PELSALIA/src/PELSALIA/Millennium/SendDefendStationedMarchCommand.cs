/*
 * Sends a defending march to a march stationed at a world-map entity. The constructor fills the
 * request from ISendMarchData, including the hero and the aggressive flag, and keeps the data
 * object. A reply without error publishes the new march, the full unit list and the shield time.
 * Error replies go to MarchHelper.HandleError.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class SendDefendStationedMarchCommand : ClientServerCommand<SendDefendStationedMarchRequest, SendDefendStationedMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendDefendStationedMarchCommand(ISendMarchData data)
        : base(88)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        // TargetPosition locates the entity, and TargetMarchId picks the stationed march there.
        Request.EntityWhereStationed = data.TargetPosition;
        Request.TargetMarchId = data.TargetMarchId;
        Request.UnitList = data.UnitList;
        // Unlike the defend-base command, the flag goes to ShouldBeAggressive.
        Request.ShouldBeAggressive = data.Aggressive;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(SendDefendStationedMarchResponse response)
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
            marchSystem.MarchHelper.HandleError(response.Error, MessageId, _sendMarchData);
        }
    }

    public override void ProcessMockResponse()
    {
    }
}
}
