/*
 * Sends a gathering march to a resource vein. The constructor copies the owning base, the units
 * and the hero from ISendMarchData, and it sends TargetWorldMapObjectId as the vein id. A reply
 * without error publishes the new march, the full unit list and the shield time. Error replies go
 * to MarchHelper.HandleError.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.CoreNetwork;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class SendGatheringMarchCommand : ClientServerCommand<SendGatheringMarchRequest, SendGatheringMarchResponse>
{
    /// <summary>
    /// Kept only for the error path.
    /// </summary>
    private ISendMarchData _sendMarchData;

    public SendGatheringMarchCommand(ISendMarchData data)
        : base(50)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        Request.TargetVeinId = data.TargetWorldMapObjectId;
        Request.UnitList = data.UnitList;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(SendGatheringMarchResponse response)
    {
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            // The units are flagged ListIsComplete, so the list replaces the client's units rather
            // than patching them.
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
