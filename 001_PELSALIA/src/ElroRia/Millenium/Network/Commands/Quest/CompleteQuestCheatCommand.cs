/*
 * Cheat command that asks the server to complete the quest with the given WodId. On a reply
 * without an error it raises a ServerQuestsCheatEvent carrying the WodId that the server reports
 * as finished.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Quest
{
    /// <summary>
    /// Completes a Main/Achievement/Achievement chain Quest.
    /// </summary>
    public class CompleteQuestCheatCommand :
        ClientServerCommand<CompleteQuestCheatRequest, CompleteQuestCheatResponse>
    {
        #region Constructors

        public CompleteQuestCheatCommand(int questWodId) : base((int)GameCommands.CompleteQuestCheat)
        {
            // The id goes into the request as given and is not kept on the command.
            Request.QuestWodId = questWodId;
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(CompleteQuestCheatResponse response)
        {
            // An error reply is ignored: no dialog opens and nothing is thrown.
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerQuestsCheatEvent>(
                    new ServerQuestsCheatEvent().Set(response.FinishedQuestWodId));
            }
        }


        public override void ProcessMockResponse()
        {
            //no mock needed
        }

        #endregion
    }
}
