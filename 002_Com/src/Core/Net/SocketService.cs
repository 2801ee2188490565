/*
 * Implements a TCP game socket whose connect and reads run on worker threads while every handler
 * runs on the thread that calls Update. Each Connect takes a generation number, and every worker
 * result is queued tagged with it. Update runs only the results whose generation matches the
 * current one, so Disconnect or a new Connect voids anything still pending. A successful connect
 * queues the stream setup and OnConnected, then starts a read thread that queues each frame and
 * finally a loss.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Net
{
    /// <summary>
    /// TCP implementation of ISocketService. The connect and the reads run on worker threads and
    /// only queue their results; Update delivers them on the caller's thread. Results of an
    /// earlier connection (before Disconnect or a new Connect) are dropped.
    /// </summary>
    public class SocketService : ISocketService
    {
        public event Action OnConnectedHandler;
        public event Action<ConnectionError> OnConnectionErrorHandler;
        public event Action OnConnectionLostHandler;
        public event Action<BinaryServerCommand> OnReceivedHandler;

        public IReachabilityStatusProvider ReachabilityProvider { get; set; }
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Pairs of generation and action, filled by worker threads and drained only by Update.
        /// </summary>
        private readonly ConcurrentQueue<Tuple<int, Action>> _received = new ConcurrentQueue<Tuple<int, Action>>();
        /// <summary>
        /// Keeps frames from concurrent Send calls from interleaving their bytes on the stream.
        /// </summary>
        private readonly object _sendLock = new object();
        private TcpClient _client;
        private NetworkStream _stream;
        /// <summary>
        /// Generation counter; it is increased only by Disconnect.
        /// </summary>
        private int _connection;

        public void Connect(string host, int port)
        {
            // Closes any earlier client and increases the generation, which then tags every result
            // of this attempt.
            Disconnect();
            int connection = _connection;

            if (ReachabilityProvider != null && ReachabilityProvider.InternetReachability == NetworkReachabilityStatus.NotReachable)
            {
                // Queued rather than raised at once, so the error handler still runs only from
                // Update.
                Enqueue(connection, () => RaiseError(SocketConnectionErrors.INTERNET_NOT_AVAILABLE, "Internet not available"));
                return;
            }

            TcpClient client = new TcpClient { NoDelay = true };
            _client = client;
            Task connect;
            try
            {
                // Exceptions thrown before a task exists are reported the same way as a faulted
                // task.
                connect = client.ConnectAsync(host, port);
            }
            catch (Exception e)
            {
                Enqueue(connection, () => RaiseError(SocketConnectionErrors.CONNECT_FAILED, string.Format("Connect to {0}:{1} failed: {2}", host, port, e.Message)));
                return;
            }
            connect.ContinueWith(task =>
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    // GetBaseException unwraps the AggregateException to reach the underlying
                    // socket error.
                    string reason = task.Exception != null ? task.Exception.GetBaseException().Message : "canceled";
                    Enqueue(connection, () => RaiseError(SocketConnectionErrors.CONNECT_FAILED, string.Format("Connect to {0}:{1} failed: {2}", host, port, reason)));
                    return;
                }

                NetworkStream stream = client.GetStream();
                // The stream and IsConnected are set only when Update runs this action, and the
                // action is dropped if Disconnect ran in the meantime.
                Enqueue(connection, () =>
                {
                    _stream = stream;
                    IsConnected = true;
                    if (OnConnectedHandler != null)
                        OnConnectedHandler();
                });
                // Uses a dedicated thread because ReadFrom blocks; marking it as a background
                // thread keeps it from holding the process open.
                new Thread(() => ReadLoop(connection, stream)) { IsBackground = true, Name = "SocketService read" }.Start();
            });
        }

        public void Send(BinaryServerCommand frame)
        {
            if (!IsConnected)
                throw new InvalidOperationException("Socket is not connected");

            try
            {
                lock (_sendLock)
                    frame.WriteTo(_stream);
            }
            catch (Exception e)
            {
                // Write failures become a queued loss, reported through the handlers from Update;
                // other exceptions propagate to the caller.
                if (e is IOException || e is ObjectDisposedException || e is SocketException)
                    Enqueue(_connection, () => OnLost(e.Message));
                else
                    throw;
            }
        }

        public void Disconnect()
        {
            _connection++;
            IsConnected = false;
            // Closing the client ends the stream, so a read thread blocked on it stops, and its
            // queued loss is dropped as stale.
            if (_client != null)
                _client.Close();
            _client = null;
            _stream = null;
        }

        public void Update()
        {
            Tuple<int, Action> item;
            // A queued action may call Connect or Disconnect, so each remaining item is checked
            // against the current generation.
            while (_received.TryDequeue(out item))
            {
                if (item.Item1 == _connection)
                    item.Item2();
            }
        }

        private void ReadLoop(int connection, NetworkStream stream)
        {
            // Kept when ReadFrom returns null at a clean frame boundary.
            string reason = "Closed by the server";
            try
            {
                BinaryServerCommand frame;
                while ((frame = BinaryServerCommand.ReadFrom(stream)) != null)
                {
                    // A fresh local per iteration, because frame is declared outside the loop and
                    // every lambda would otherwise share it.
                    BinaryServerCommand received = frame;
                    Enqueue(connection, () =>
                    {
                        if (OnReceivedHandler != null)
                            OnReceivedHandler(received);
                    });
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
            }
            // Queued after all received frames, so the handlers see every frame before the loss.
            Enqueue(connection, () => OnLost(reason));
        }

        private void OnLost(string reason)
        {
            // Reports a loss only once, even when both a failed send and the read thread report
            // one.
            if (!IsConnected)
                return;

            // Disconnects before the handlers run, so they see IsConnected as false and can call
            // Connect again.
            Disconnect();
            RaiseError(SocketConnectionErrors.CLOSED, reason);
            if (OnConnectionLostHandler != null)
                OnConnectionLostHandler();
        }

        private void RaiseError(int code, string message)
        {
            if (OnConnectionErrorHandler != null)
                OnConnectionErrorHandler(new ConnectionError(code, message));
        }

        private void Enqueue(int connection, Action action)
        {
            _received.Enqueue(Tuple.Create(connection, action));
        }
    }
}
