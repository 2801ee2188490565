/*
 * Request and response command contract. It builds a BinaryServerCommand and handles the reply
 * bytes; errorCode is -1 when omitted.
 */
using Core.Net;


namespace ElroRia.Moonshots.CoreNetwork
{
    public interface IClientServerCommand
    {
        int MessageId { get; }

        BinaryServerCommand GetBinaryCommand();

        void ProcessResponse(byte[] data, int errorCode = -1);
        void ProcessMockResponse();

        void LogRequest();
    }
}
