/*
 * Sends a march to attack a march stationed at a world-map entity. The constructor copies the send
 * parameters from ISendMarchData into the request and keeps the data object. On success it
 * publishes three events in turn: the new march tagged MarchSentByPlayer, the full returned unit
 * list, and the shield's remaining seconds. On error, MarchHelper.HandleError gets the error, this
 * command's message id and the original send data.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class SendAttackStationedMarchCommand : ClientServerCommand<Com.Elroria.Millennium.Protobuf.Marches.SendAttackStationedMarchRequest, Com.Elroria.Millennium.Protobuf.Marches.SendAttackStationedMarchResponse>
{
    /// <summary>
    /// Kept so the error path can pass the original send parameters to MarchHelper.HandleError.
    /// </summary>
    private ISendMarchData _sendMarchData;

    public SendAttackStationedMarchCommand(ISendMarchData data)
        : base(82)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        // TargetPosition is sent as the entity where the target is stationed, and TargetMarchId
        // names the march to hit there.
        Request.EntityWhereStationed = data.TargetPosition;
        Request.TargetMarchId = data.TargetMarchId;
        Request.UnitList = data.UnitList;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(Com.Elroria.Millennium.Protobuf.Marches.SendAttackStationedMarchResponse response)
    {
        // Fetched before the branch but used only on the error path.
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            // The units are flagged ListIsComplete, so the returned list is published as the whole
            // list and not as a partial update.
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
