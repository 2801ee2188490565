/*
 * Sends a march to occupy a world-map tile. The constructor fills the request from ISendMarchData
 * and keeps the data object. A reply without error publishes the new march, the full unit list and
 * the shield time. An error reply goes to MarchHelper.HandleError with the original data.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Network;
using ElroRia.Millennium.Stats;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Assets.ElroRia.Millenium.Scripts.Network.Events;

namespace PELSALIA.Millennium
{
public class SendOccupyTileMarchCommand : ClientServerCommand<SendOccupyTileMarchRequest, SendOccupyTileMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendOccupyTileMarchCommand(ISendMarchData data)
        : base(74)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        // TargetCoordinates is turned into the protobuf WorldMapPosition the request field needs
        // by an explicit cast.
        Request.TileToOccupy = (WorldMapPosition)data.TargetCoordinates;
        Request.UnitList = data.UnitList;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(SendOccupyTileMarchResponse response)
    {
        // Used only when the reply carries an error.
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            // The units are flagged ListIsComplete, so the published list stands for every unit
            // the player has.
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
