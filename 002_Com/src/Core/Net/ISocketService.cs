using System;

namespace Core.Net
{
    /// <summary>
    /// The game socket: one connection at a time, frames in and out. The reading happens off the
    /// main thread; the handlers are raised only from Update, which the owner calls once a frame
    /// on the main thread.
    /// </summary>
    public interface ISocketService
    {
        event Action OnConnectedHandler;
        /// <summary>
        /// Raised on a failed connect and on a connection that closes (CLOSED).
        /// </summary>
        event Action<ConnectionError> OnConnectionErrorHandler;
        /// <summary>
        /// Raised after OnConnectionErrorHandler when an open connection is lost.
        /// </summary>
        event Action OnConnectionLostHandler;
        event Action<BinaryServerCommand> OnReceivedHandler;

        IReachabilityStatusProvider ReachabilityProvider { get; set; }
        bool IsConnected { get; }

        void Connect(string host, int port);
        void Send(BinaryServerCommand frame);
        /// <summary>
        /// Closes the connection without raising any handler.
        /// </summary>
        void Disconnect();
        void Update();
    }
}
