/*
 * Sends a march to intercept a moving march. The constructor fills the request from ISendMarchData
 * and keeps the data object. On success it publishes the new march, the full unit list and the
 * shield time. On error it passes the error, message id and data to MarchHelper.HandleError.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class SendInterceptionMarchCommand : ClientServerCommand<SendInterceptingMarchRequest, SendInterceptingMarchResponse>
{
    private ISendMarchData _sendMarchData;

    public SendInterceptionMarchCommand(ISendMarchData data)
        : base(77)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        // Only a target march id is sent; unlike the other send commands there is no target
        // position or object id.
        Request.TargetMarchId = data.TargetMarchId;
        Request.UnitList = data.UnitList;
        Request.HeroId = data.HeroId;
    }

    public override void ProcessResponse(SendInterceptingMarchResponse response)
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
