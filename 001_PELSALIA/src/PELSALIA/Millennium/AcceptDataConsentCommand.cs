/*
 * Sends a data-consent acceptance with the request's default fields. Neither the response nor the
 * mock response is processed, so nothing happens on the client after sending.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.CoreNetwork;

    using Com.Elroria.Millennium.Protobuf.Misc;

    /// <summary>
    /// Accepting all consent of a user.
    /// </summary>
    public class AcceptDataConsentCommand : ClientServerCommand<GivenDataConsentRequest, GivenDataConsentResponse>
    {
        public AcceptDataConsentCommand() : base(540)
        {
        }
        
        /// <summary>
        /// The response is not inspected, so an error inside it raises nothing here.
        /// </summary>
        public override void ProcessResponse(GivenDataConsentResponse response)
        {
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
