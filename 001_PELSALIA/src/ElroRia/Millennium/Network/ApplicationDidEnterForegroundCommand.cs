namespace ElroRia.Millennium.Network
{
    using Com.Elroria.Millennium.Protobuf.Account;
    using ElroRia.Moonshots.CoreNetwork;

    /// <summary>
    /// Notifies server when application goes to foreground
    /// </summary>
    public sealed class ApplicationDidEnterForegroundCommand : ClientServerCommand<ApplicationDidEnterForegroundRequest, ApplicationDidEnterForegroundResponse>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDidEnterForegroundCommand"/> class.
        /// </summary>
        public ApplicationDidEnterForegroundCommand() : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AccountApplicationEnteredForegroundRequest)
        {
        }

        /// <summary>
        /// Processes the response.
        /// </summary>
        /// <param name="response">The response.</param>
        public override void ProcessResponse(ApplicationDidEnterForegroundResponse response)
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
