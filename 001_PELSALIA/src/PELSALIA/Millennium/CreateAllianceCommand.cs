/*
 * Creates a new alliance from a name, description, icon, language and tag, then updates the client
 * from the server's reply. On success ProcessResponse sends the alliance data, a created event
 * with the player's rank and stats, one stats update from the player stat list and another from
 * the alliance's own stats. It also sends a rally-count event when the reply includes one. On
 * error it sends a create-alliance error event and throws.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    public class CreateAllianceCommand : ClientServerCommand<CreateAllianceRequest, CreateAllianceResponse>
    {
        /// <summary>
        /// The error event object is created once per command and reused through Set.
        /// </summary>
        private ServerCreateAllianceError _serverCreateAllianceError = new ServerCreateAllianceError();

        /// <summary>
        /// All five values are assigned to Request without client-side validation.
        /// </summary>
        public CreateAllianceCommand(string name, string description, int iconWodId, int languageWodId, string tag) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_CREATE_ALLIANCE) // 64
        {
            Request.Name = name;
            Request.Description = description;
            Request.IconWodId = iconWodId;
            Request.LanguageWodId = languageWodId;
            Request.Tag = tag;
        }

        public override void ProcessResponse(CreateAllianceResponse response)
        {
            if (response.Error == null)
            {
                // The general alliance update goes out before the created event.
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                // StatList is converted here and converted again for the next event, so each event
                // gets its own converted list.
                EventsManager.SendEvent(new ServerCreatedAllianceEvent().Set(response.Alliance, response.AllianceRankWodId, response.StatList.ToValueStatList()));
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The alliance's own stats go through a separate stats event after the player's
                // stats.
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.Alliance.AllianceStats.ToValueStatList()));

                // The rally count is optional. When it is absent no event is sent, and listeners
                // keep their current count.
                if (response.RallyCountTargetingMembers != null)
                {
                    EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(response.RallyCountTargetingMembers.RallyCountTargetingMembers));
                }
                return;
            }

            // Failure is reported through the error event, not through a dialog opened here.
            EventsManager.SendEvent(_serverCreateAllianceError.Set(response.Error));
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("CreateAllianceCommand is too complex to mock");
        }
    }
}
