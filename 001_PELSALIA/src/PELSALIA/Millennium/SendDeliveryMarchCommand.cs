/*
 * Sends a delivery march carrying resources to a spaceport. The constructor picks a single
 * resource quantity from the send data and copies the rest of the request from ISendMarchData. On
 * success it publishes the new march, the units and the shield time, plus a stats update holding
 * the base's remaining resources. Errors go to MarchHelper.HandleError.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millennium.Stats;
using Assets.ElroRia.Millenium.Scripts.Network.Events;

namespace PELSALIA.Millennium
{
public class SendDeliveryMarchCommand : ClientServerCommand<SendDeliveryMarchRequest, SendDeliveryMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendDeliveryMarchCommand(ISendMarchData data)
        : base(76)
    {
        _sendMarchData = data;

        // The id of the Vip stat's PossessedStat selects the one entry of ResourceList that is
        // sent. For example, if that id is 7 and the list holds quantities with WodId 3 and 7,
        // only the WodId 7 entry goes into Resources.
        int wodId = Systems.Get<MillenniumStatsSystem>().Vip.PossessedStat.Id;
        Quantity resources = data.ResourceList.Find(quantity => quantity.WodId == wodId);

        Request.OwningBase = data.OwningBasePosition;
        Request.Resources = resources;
        // TargetWorldMapObjectId is sent as the spaceport id.
        Request.SpaceportId = data.TargetWorldMapObjectId;
        Request.UnitList = data.UnitList;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(SendDeliveryMarchResponse response)
    {
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UnitList, Network.ServerListCompleteState.ListIsComplete));
            EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
            // This extra event carries the resources left on the base once the delivery has been
            // taken out.
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.RemainingAmountOfResourcesOnBase.ToValueStatList()));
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
