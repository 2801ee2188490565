namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
    using Com.Elroria.Millennium.Protobuf.Player;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Gets players that is eligible from allow candidates to join an alliance
    /// </summary>
    public class FindPlayersToJoinAllianceCommand : ClientServerCommand<FindPlayersToJoinAllianceRequest, FindPlayersToJoinAllianceResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceId">Alliance Id</param>
        /// <param name="playerNamePattern">Optional parameter representing the pattern chosen by the player to filter the list by their name. Can be null.</param>
        public FindPlayersToJoinAllianceCommand(long allianceId, string playerNamePattern) :
            base((int)MessageId.AllianceFindPlayersToJoinAllianceRequest)
        {
            this.Request.AllianceId = allianceId;

            // A null or empty pattern leaves the field unset, so the request carries no name
            // filter.
            if (!string.IsNullOrEmpty(playerNamePattern))
            {
                this.Request.PlayerNamePattern = playerNamePattern;
            }
        }

        /// <summary>
        /// Process server response for find player to join alliance recruitment
        /// </summary>
        /// <param name="response">response sent by server</param>
        public override void ProcessResponse(FindPlayersToJoinAllianceResponse response)
        {
            // On success, players and candidates are passed together in one event, so listeners
            // get both lists at once.
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerFindPlayersToJoinAllianceEvent().Set(response.Players, response.Candidates));
            }
            else
            {
                // The error dialog comes before the throw, so the player is told even when the
                // caller handles the exception.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response
        /// </summary>
        public override void ProcessMockResponse()
        {
            // The mock returns two empty lists, which gives listeners an empty but valid search
            // result.
            FindPlayersToJoinAllianceResponse response = new FindPlayersToJoinAllianceResponse()
            {
                Players = new List<PlayerWithMight>(0),
                Candidates = new List<AlliancePlayerCandidate>(0)
            };

            this.ProcessResponse(response);
        }
    }
}
