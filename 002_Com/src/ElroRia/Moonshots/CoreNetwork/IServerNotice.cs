/*
 * Server message handler by ID; unlike commands, ProcessResponse takes no error code.
 */
using Core.Net;

namespace ElroRia.Moonshots.CoreNetwork
{
    public interface IServerNotice
    {
        int MessageId { get; }
        void ProcessResponse(byte[] data);
        void ProcessMockResponse();
    }
}
