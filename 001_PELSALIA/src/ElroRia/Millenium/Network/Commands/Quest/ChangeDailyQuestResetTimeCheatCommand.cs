/*
 * Cheat command that asks the server to move the daily quest and lootbox reset to a given number
 * of seconds from now. The constructor writes the offset into the request. When the reply has no
 * error, the seconds remaining that the server reports are broadcast in a
 * ServerDailyQuestResetTimeCheatChangedEvent.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Quest
{
    /// <summary>
    /// Change the seconds remaining to Daily Quests and Lootbox reset
    /// </summary>
    public class ChangeDailyQuestResetTimeCheatCommand :
        ClientServerCommand<ChangeDailyQuestResetTimeCheatRequest, ChangeDailyQuestResetTimeCheatResponse>
    {
        #region Constructors

        public ChangeDailyQuestResetTimeCheatCommand(long secondsFromNow) : base((int)GameCommands.ChangeDailyQuestResetTimeCheat)
        {
            Request.SecondFromNow = secondsFromNow;
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(ChangeDailyQuestResetTimeCheatResponse response)
        {
            // An error reply opens no dialog and throws nothing, unlike the collect and finish
            // commands.
            if (response.Error == null)
            {
                // The event carries the server's DailyQuestsSecondsRemaining rather than the
                // requested offset.
                EventsManager.SendEvent<ServerDailyQuestResetTimeCheatChangedEvent>(
                    new ServerDailyQuestResetTimeCheatChangedEvent().Set(response.DailyQuestsSecondsRemaining));
            }
        }

        public override void ProcessMockResponse()
        {
            //no mock needed
        }

        #endregion
    }
}
