/*
 * Asks the server for the player's quest state. It forwards the base and daily quest lists, the
 * daily seconds remaining and the lootbox flag in one ServerQuestsUpdatedEvent. An error reply
 * opens the error dialog and throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Quest
{
    /// <summary>
    /// Gets user quests state.
    /// </summary>
    public class QuestQueryCommand : ClientServerCommand<QuestQueryRequest, QuestQueryResponse>
    {
        #region Constructors

        public QuestQueryCommand(bool ignoreUnchanged) : base((int)GameCommands.QuestQuery)
        {
            // The flag is read back from the request when the reply arrives, so the event also
            // tells listeners whether this query set IgnoreUnchanged.
            Request.IgnoreUnchanged = (ignoreUnchanged);
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(QuestQueryResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerQuestsUpdatedEvent>(new ServerQuestsUpdatedEvent().Set(response.BaseQuestList, response.DailyQuestList, response.DailyQuestsSecondsRemaining, response.LootboxAvailable, Request.IgnoreUnchanged));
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
