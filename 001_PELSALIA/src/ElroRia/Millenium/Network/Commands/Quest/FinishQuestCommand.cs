/*
 * Asks the server to finish the quest with the given WodId. The id is kept in a field as well as
 * written into the request, because the reply is announced with that stored id rather than
 * anything read from the response. A successful reply raises a stats update first and a
 * ServerQuestFinishedEvent second. An error reply opens the error dialog and throws a
 * CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Quest
{
    /// <summary>
    /// Command used to Finish a Main or Achievement Quest.
    /// </summary>
    public class FinishQuestCommand : ClientServerCommand<FinishQuestRequest, FinishQuestResponse>
    {
        #region Private fields

        /// <summary>
        /// Read only in ProcessResponse, where it names the finished quest.
        /// </summary>
        private int _questWodId;

        #endregion

        #region Constructors

        public FinishQuestCommand(int questWodId) : base((int)GameCommands.FinishQuest)
        {
            _questWodId = questWodId;
            Request.QuestWodId = (questWodId);
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(FinishQuestResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerStatsUpdatedEvent>(
                    new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                EventsManager.SendEvent<ServerQuestFinishedEvent>(
                    new ServerQuestFinishedEvent().Set(_questWodId));
            }
            else
            {
                Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }


        public override void ProcessMockResponse()
        {
            //no mock needed
        }

        #endregion
    }
}
