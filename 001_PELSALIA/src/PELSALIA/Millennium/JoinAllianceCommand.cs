namespace PELSALIA.Millennium
{
    using System;
    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Millennium.Stats;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Join an option of alliance.
    /// </summary>
    public class JoinAllianceCommand : ClientServerCommand<JoinAllianceRequest, JoinAllianceResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceId">Alliance Id</param>
        public JoinAllianceCommand(long allianceId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceJoinAllianceRequest)
        {
            this.Request.AllianceId = allianceId;
        }

        /// <summary>
        /// Process server response for Join Alliance from the alliance player recruitment
        /// </summary>
        /// <param name="response">response sent by server</param>
        public override void ProcessResponse(JoinAllianceResponse response)
        {
            if (response.Error == null)
            {
                // AllianceRankWodId can be zero if the room was RequireApproval and the application is still pending.
                if (response.AllianceRankWodId != 0)
                {
                    // Alliance and stat updates are sent only when the player is an actual member,
                    // not while an application is pending.
                    EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                    EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                    // Alliance stats are sent as a separate stats event after the player's own
                    // stats.
                    EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.Alliance.AllianceStats.ToValueStatList()));
                }

                // The rally count is optional in the reply and is sent only when present, whether
                // or not the join is still pending.
                if (response.RallyCountTargetingMembers != null)
                {
                    EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(response.RallyCountTargetingMembers.RallyCountTargetingMembers));
                }

                // The joined event is always sent on success, including a pending application with
                // rank zero; listeners must check the rank.
                EventsManager.SendEvent(new ServerJoinedAllianceEvent().Set(response.Alliance, response.AllianceRankWodId, response.StatList.ToValueStatList()));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response - not implemented
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override void ProcessMockResponse()
        {
            // There is no mock: calling this in mock mode always throws.
            throw new NotImplementedException("JoinAllianceCommand is too complex to mock");
        }
    }
}
