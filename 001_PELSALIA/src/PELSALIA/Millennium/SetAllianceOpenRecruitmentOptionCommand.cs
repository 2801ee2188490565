namespace PELSALIA.Millennium
{
    using System;

    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;

    using ElroRia.Millenium.Network.Utils;

    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Set Alliance Open Recruitment Option command
    /// </summary>
    public class SetAllianceOpenRecruitmentOptionCommand : ClientServerCommand<SetAllianceOpenRecruitmentOptionRequest, SetAllianceOpenRecruitmentOptionResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceId">Alliance Id</param>
        /// <param name="allowAutomaticRecruitment">Allow Alliance Open Recruitment Option</param>
        public SetAllianceOpenRecruitmentOptionCommand(long allianceId, OpenRecruitmentOption allowAutomaticRecruitment) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceSetAllianceOpenRecruitmentOptionRequest)
        {
            this.Request.AllianceId = allianceId;
            // The option value is passed through unchanged; the server decides how it affects
            // joining.
            this.Request.AllowAutomaticRecruitment = allowAutomaticRecruitment;
        }

        /// <summary>
        /// Process response of command
        /// </summary>
        /// <param name="response">Command response</param>
        /// <exception cref="CommandException">Throw this if an error was thrown from the server</exception>
        public override void ProcessResponse(SetAllianceOpenRecruitmentOptionResponse response)
        {
            if (response.Error == null)
            {
                // The server sends the whole updated alliance back, and listeners refresh from
                // that.
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
            }
            else
            {
                // On error the dialog is shown, then the exception is thrown, and no update event
                // is sent.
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
            throw new NotImplementedException("SetAllianceOpenRecruitmentOptionCommand is too complex to mock");
        }
    }
}
