using Core.Net;
using SilentOrbit.ProtocolBuffers;
using UnityEngine;

namespace ElroRia.Moonshots.CoreNetwork
{
    /// <summary>
    /// Base of every command: a request message sent under its message id and the response
    /// message decoded from the reply. A subclass fills Request in its constructor and handles the
    /// decoded reply in ProcessResponse, throwing to reject the command.
    /// </summary>
    public abstract class ClientServerCommand<TRequest, TResponse> : IClientServerCommand
        where TRequest : IProtoBuf, new()
        where TResponse : IProtoBuf, new()
    {
        protected ClientServerCommand(int messageId)
        {
            MessageId = messageId;
            Request = new TRequest();
        }

        public int MessageId { get; private set; }

        public TRequest Request { get; private set; }

        public BinaryServerCommand GetBinaryCommand()
        {
            return new BinaryServerCommand(BinaryServerCommand.REQUEST, MessageId, 0, BinaryServerCommand.ERROR_NONE, Request.ToBytes());
        }

        /// <summary>
        /// Decodes the body and hands it to ProcessResponse. A server error code (above 0) that
        /// the response itself did not turn into an exception still fails the command.
        /// </summary>
        public void ProcessResponse(byte[] data, int errorCode = -1)
        {
            TResponse response = new TResponse();
            response.ToObject(data);
            ProcessResponse(response);

            if (errorCode > 0)
                throw new BaseCommandException(string.Format("{0} failed with server error {1}", GetType().Name, errorCode));
        }

        public abstract void ProcessResponse(TResponse response);

        /// <summary>
        /// Answers the command without the server; commands that can run offline override it.
        /// </summary>
        public virtual void ProcessMockResponse()
        {
        }

        public virtual void LogRequest()
        {
            Debug.Log(string.Format("Send {0} ({1})", GetType().Name, MessageId));
        }
    }
}
