using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Systems = ElroRia.Moonshots.Shared.Systems;
using ElroRia.Millenium.Alliance;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Gives help to alliance members for the listed task ids; the list is passed on as given.
    /// </summary>
    public class HelpAllianceMembersCommand : ClientServerCommand<HelpAllianceMembersRequest, HelpAllianceMembersResponse>
    {
        public HelpAllianceMembersCommand(long allianceId, List<long> taskWodIds) : base((int)MessageId.NETWORK_RPC_HELP_ALLIANCE_MEMBERS) // 122
        {
            Request.AllianceId = allianceId;
            Request.TaskId = taskWodIds;
        }

        public override void ProcessResponse(HelpAllianceMembersResponse response)
        {
            if (response.Error == null)
            {
                // A failed task is still a successful reply; it raises a failure event and skips
                // the help-given notice.
                if (response.TaskFailed != null)
                    EventsManager.SendEvent(new ServerAllianceHelpFailedEvent().Set(response.TaskFailed));

                // The help bar is optional here, unlike in the query and seek commands.
                if (response.DailyFundsloyaltyHelpBar != null)
                    EventsManager.SendEvent(new ServerDailyFundsLoyalityUpdatedEvent().Set(response.DailyFundsloyaltyHelpBar));

                if (response.TaskFailed == null)
                    EventsManager.SendEvent(new NotificationEvent(Systems.Get<AllianceSystem>().NotificationAllianceHelpGiven.Id));

                // The new help list is always sent so the UI drops helps that were just given.
                EventsManager.SendEvent(new ServerAllianceHelpUpdatedEvent().Set(response.NewHelpsListVersion));

                // Stats arrive only when a daily help reward is earned; an empty list means no
                // reward and no chest notice.
                if (response.StatList != null && response.StatList.Count > 0)
                {
                    EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                    EventsManager.SendEvent(new NotificationEvent(Systems.Get<AllianceSystem>().NotificationAllianceDailyHelpRewardChest.Id));
                }
                return;
            }

            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            // The mock reply has empty lists and no task failure, so it shows the help-given
            // notice without a reward chest.
            var response = new HelpAllianceMembersResponse
            {
                NewHelpsListVersion = new List<AllianceHelp>(),
                StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>()
            };
            ProcessResponse(response);
        }
    }
}
