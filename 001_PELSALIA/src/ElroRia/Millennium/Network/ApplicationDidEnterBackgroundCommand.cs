namespace ElroRia.Millennium.Network
{
    using Com.Elroria.Millennium.Protobuf.Account;
    using ElroRia.Moonshots.CoreNetwork;

    /// <summary>
    /// Notifies server when application goes to background
    /// </summary>
    public sealed class ApplicationDidEnterBackgroundCommand : ClientServerCommand<ApplicationDidEnterBackgroundRequest, ApplicationDidEnterBackgroundResponse>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDidEnterBackgroundCommand"/> class.
        /// </summary>
        public ApplicationDidEnterBackgroundCommand() : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AccountApplicationEnteredBackgroundRequest)
        {
        }

        /// <summary>
        /// Processes the response.
        /// </summary>
        /// <param name="response">The response.</param>
        public override void ProcessResponse(ApplicationDidEnterBackgroundResponse response)
        {
            // Response is empty so do not process it
        }

        /// <summary>
        /// Processes the mock response.
        /// </summary>
        public override void ProcessMockResponse()
        {
            // Response is empty so do not process it
        }
    }
}
