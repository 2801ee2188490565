/*
 * Starts a rally attack from the player's base against a target base, filling the request from
 * ISendMarchData. On success it raises three events in order: the new march tagged as a rally
 * attack, the updated shield expiry, and the returned unit list. On failure the error is handed,
 * with the original send data, to the MarchSystem's MarchHelper rather than being thrown here.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Marches.Rallies;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Assets.ElroRia.Millenium.Scripts.Network.Events;

namespace PELSALIA.Millennium
{
    public class BeginRallyAttackBaseCommand : ClientServerCommand<BeginRallyAttackBaseRequest, BeginRallyAttackBaseResponse>
    {
        /// <summary>
        /// Kept so an error can be handled with the same march parameters that were sent.
        /// </summary>
        private ISendMarchData _sendMarchData;

        public BeginRallyAttackBaseCommand(ISendMarchData data)
            : base((int)CommandId.BeginRallyAttackBase)
        {
            _sendMarchData = data;
            Request.OwningBase = data.OwningBasePosition;
            Request.TargetBase = data.TargetPosition;
            Request.UnitList = data.UnitList;
            Request.HeroId = data.HeroId;
            Request.ShouldBeAggressive = data.Aggressive;
            Request.RallySetUpTimeWodId = data.SetUpTimeId;
        }

        public override void ProcessResponse(BeginRallyAttackBaseResponse response)
        {
            MarchSystem marchSystem = Systems.Get<MarchSystem>();

            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, MarchUpdateReason.ReasonRallyAttack));
                // The response's remaining shield seconds are passed on unchanged as seconds until
                // expiry.
                EventsManager.SendEvent(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
                EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UnitList, ServerListCompleteState.ListIsComplete));
            }
            else
            {
                // This branch neither opens a dialog nor throws directly, unlike most commands
                // here; all error handling is left to HandleError.
                marchSystem.MarchHelper.HandleError(response.Error, MessageId, _sendMarchData);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException("BeginRallyAttackBaseCommand is too complex to mock");
        }
    }
}
