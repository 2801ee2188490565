/*
 * Cheat command that adds an amount of score to a scheduled event identified by its characteristic
 * WodId. A successful reply raises no event, so nothing on the client learns the new score from
 * this command. An error reply opens the error dialog and throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Adds score to a Scheduled Event.
    /// </summary>
    public class AddEventScoreCheatCommand : ClientServerCommand<AddEventScoreCheatRequest, AddEventScoreCheatResponse>
    {
        #region Constructors

        public AddEventScoreCheatCommand(int eventCharacteristicWodId, long scoreToAdd) : base(165)
        {
            Request.EventCharacteristicWodId = eventCharacteristicWodId;
            Request.ScoreToAdd = scoreToAdd;
           
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(AddEventScoreCheatResponse response)
        {
            if (response.Error == null)
            {
               
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Empty, so in mock mode no response is processed.
        /// </summary>
        public override void ProcessMockResponse()
        {
        }

        #endregion
    }
}
