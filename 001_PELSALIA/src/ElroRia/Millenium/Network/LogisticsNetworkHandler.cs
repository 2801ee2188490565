/*
 * Turns march and rally UI events into server commands. Most handlers copy event fields into a
 * single command. Sending a march instead goes through a table, built in Awake, that maps each
 * MarchType to a factory for the matching command. SendMarch reads that table, so Awake must have
 * run before a SendMarchEvent arrives. A MarchType that is not in the table is dropped without
 * sending anything.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network
{
    public class LogisticsNetworkHandler : NetworkHandler
    {
        /// <summary>
        /// Stays null until SetMarchCommandDictionary runs from Awake.
        /// </summary>
        private Dictionary<MarchType, Func<ISendMarchData, IClientServerCommand>> _sendMarchCommandDictionary;

        /// <summary>
        /// Unity calls Awake on this MonoBehaviour, and it is the only place the march table is
        /// built.
        /// </summary>
        public void Awake()
        {
            SetMarchCommandDictionary();
        }
        
        public override void AddListeners()
        {
            this.Listeners()
                .Add<GetPlayerMarchesEvent>(OnGetPlayerMarchesEvent)
                .Add<GetMarchesEvent>(OnGetMarchesEvent)
                .Add<RecallMarchEvent>(OnRecallMarchEvent)
                .Add<DeploymentInfoQueryEvent>(OnDeploymentInfoQueryEvent)
                .Add<GetAllianceRalliesEvent>(OnGetAllianceRalliesEvent)
                .Add<LaunchSettingUpMarchEvent>(OnLaunchSettingUpMarchEvent)
                .Add<KickDefendingMarchesEvent>(OnKickDefendingMarchesEvent)
                .Add<GetAllianceIncomingAttacksEvent>(OnGetAllianceIncomingAttacksEvent)
                .Add<GetAllianceRallyWarningEvent>(OnGetAllianceRallyWarningEvent)
                .Add<SendMarchEvent>(OnSendMarchEvent);
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }
        
        private void OnGetPlayerMarchesEvent(GetPlayerMarchesEvent eventData)
        {
            SendCommand(new GetPlayerMarchesCommand());
        }
        
        private void OnGetMarchesEvent(GetMarchesEvent eventData)
        {
            SendCommand(new GetMarchesCommand(eventData.MarchIds));
        }

        private void SetMarchCommandDictionary()
        {
            // Sixteen entries, and several types share one command. AtkBoss and Attack both map to
            // SendMilitaryMarchToAttackBaseCommand, the two RallyJoin types to
            // SendReinforceMarchCommand, the two RallyDef types to SendDefendBaseMarchCommand, and
            // the two DefendStationed types to SendDefendStationedMarchCommand. Each lambda builds
            // a new command on every call, so no command object is reused between sends.
            _sendMarchCommandDictionary = new Dictionary<MarchType, Func<ISendMarchData, IClientServerCommand>>
            {
                {MarchType.AtkBoss, data => new SendMilitaryMarchToAttackBaseCommand(data)},
                {MarchType.Attack, data => new SendMilitaryMarchToAttackBaseCommand(data)},
                {MarchType.GatherResources, data => new SendGatheringMarchCommand(data)},
                {MarchType.AtkStat, data => new SendAttackStationedMarchCommand(data)},
                {MarchType.KickDefOutsideBase, data => new SendInterceptionMarchCommand(data)},
                {MarchType.OccupyTile, data => new SendOccupyTileMarchCommand(data)},
                {MarchType.RallyJoinMove, data => new SendReinforceMarchCommand(data)},
                {MarchType.RallyJoinStat, data => new SendReinforceMarchCommand(data)},
                {MarchType.RallyDefMove, data => new SendDefendBaseMarchCommand(data)},
                {MarchType.RallyDefStat, data => new SendDefendBaseMarchCommand(data)},
                {MarchType.PlayerToPlayerTransport, data => new SendDeliveryMarchCommand(data)},
                {MarchType.DefendStationedMovedMarch, data => new SendDefendStationedMarchCommand(data)},
                {MarchType.DefendStationedStationedMarch, data => new SendDefendStationedMarchCommand(data)},
                {MarchType.Rally, data => new BeginRallyAttackBaseCommand(data)},
                {MarchType.RallyAttack, data => new SendParticipateInRallyAttackBaseMarchCommand(data)},
                {MarchType.Scouting, data => new SendScoutingMarchCommand(data)}
            };
        }

        private void SendMarch(ISendMarchData sendMarchData)
        {
            // Looks up the factory by the data's MarchType. For example, RallyDefStat yields a
            // SendDefendBaseMarchCommand built from the same data, while a type absent from the
            // table falls through and sends nothing.
            if (_sendMarchCommandDictionary.TryGetValue(sendMarchData.MarchType, out var commandFunction))
            {
                SendCommand(commandFunction.Invoke(sendMarchData));
            }
        }

        private void OnSendMarchEvent(SendMarchEvent eventData)
        {
            
            SendMarch(eventData.SendMarchData);
        }
        
        private void OnRecallMarchEvent(RecallMarchEvent eventData)
        {
            // Base id, march id, consumable id and the purchase flag are passed straight from the
            // event.
            SendCommand(new RecallMarchCommand(eventData.BaseId, eventData.MarchId, eventData.ConsumableWodId, eventData.PurchaseAndUse));
        }

        private void OnDeploymentInfoQueryEvent(DeploymentInfoQueryEvent eventData)
        {
            SendCommand(new DeploymentInfoCommand(eventData.BaseId));
        }
        
        private void OnGetAllianceRalliesEvent(GetAllianceRalliesEvent eventData)
        {
            SendCommand(new GetAllianceRalliesCommand(eventData.AllianceId));
        }
        
        private void OnLaunchSettingUpMarchEvent(LaunchSettingUpMarchEvent eventData)
        {
            SendCommand(new LaunchSettingUpMarchCommand(eventData.MarchId));
        }
        
        private void OnKickDefendingMarchesEvent(KickDefendingMarchesEvent eventData)
        {
            // A single command carries the base id and all the listed march ids.
            SendCommand(new KickDefendingMarchesCommand(eventData.BaseId, eventData.MarchIds));
        }
        
        private void OnGetAllianceIncomingAttacksEvent(GetAllianceIncomingAttacksEvent eventData)
        {
            SendCommand(new GetAllianceIncomingAttacksCommand());
        }

        private void OnGetAllianceRallyWarningEvent(GetAllianceRallyWarningEvent eventData)
        {
            SendCommand(new GetAllianceRallyWarningCommand());
        }
    }
}
