/*
 * Sends a military march to attack a base. The constructor copies the target, units, hero and
 * aggressive flag from ISendMarchData. On success it publishes the new march, a stats update, the
 * full unit list and the shield time, then hides the player's own shield effect on the world map.
 * Errors go to MarchHelper.HandleError.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using PELSALIA.Millennium.Network;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.View;

namespace PELSALIA.Millennium
{
public class SendMilitaryMarchToAttackBaseCommand : ClientServerCommand<SendMilitaryMarchToAttackBaseRequest, SendMilitaryMarchToAttackBaseResponse>
{
    private ISendMarchData _sendMarchData;

    public SendMilitaryMarchToAttackBaseCommand(ISendMarchData data)
        : base(51)
    {
        _sendMarchData = data;
        Request.OwningBase = data.OwningBasePosition;
        Request.TargetBase = data.TargetPosition;
        Request.UnitList = data.UnitList;
        Request.HeroId = data.HeroId;
        Request.ShouldBeAggressive = data.Aggressive;
    }

    public override void ProcessResponse(SendMilitaryMarchToAttackBaseResponse response)
    {
        var marchSystem = Systems.Get<MarchSystem>();

        if (response.Error == null)
        {
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSentByPlayer));
            // This is one of the few send commands that also refreshes stats from the reply's
            // StatList.
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UnitList, ServerListCompleteState.ListIsComplete));
            EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
            // The bool test on EffectsManager skips the hide when the world map has no effects
            // manager, rather than calling through a missing one.
            if (Systems.Get<WorldMapSystem>().EffectsManager)
            {
                // The effect id is the player name followed by ShieldEffectIdPrefix; for a player
                // named Ann it is "Ann" plus the prefix's text. It must match the id the base view
                // used when it showed the effect, or nothing is hidden.
                Systems.Get<WorldMapSystem>().EffectsManager.HideEffect(string.Format("{0}{1}", Systems.Get<AccountSystem>().PlayerName, WorldMapObjectPlayerBaseView.ShieldEffectIdPrefix));
            }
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
