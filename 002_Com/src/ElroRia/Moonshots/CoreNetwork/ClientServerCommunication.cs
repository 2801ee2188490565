/*
 * Runs the request and response traffic of one socket service. SendCommand stamps each command's
 * frame with a rising sequence number and parks it in _pending until OnReceived finds the RESPONSE
 * frame with that sequence, lets the command decode it and settles its promise. Update, added to
 * UpdatesManager by Initialize, pumps the socket service and checks both the connect timeout and
 * the command timeouts. A connection error rejects every pending command, and a lost connection
 * reconnects through Initialize to the stored host and port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Net;
using ElroRia.Moonshots.Shared;
using Debug = UnityEngine.Debug;

namespace ElroRia.Moonshots.CoreNetwork
{
    /// <summary>
    /// The command traffic over one socket service: numbers each request, matches each response to
    /// its request by sequence number, hands notices to the registered IServerNotice by message id,
    /// times out commands after MaxSecondsTimeOut and turns socket failures into events. While
    /// connected it runs in the frame loop (UpdatesManager), so every callback and event happens on
    /// the main thread.
    /// </summary>
    public class ClientServerCommunication
    {
        /// <summary>
        /// One sent command waiting for its reply: Frame is kept so that OnConnected can resend it,
        /// and SentAt (seconds on _clock) drives CheckTimeOuts.
        /// </summary>
        private class PendingCommand
        {
            public IClientServerCommand Command;
            public Promise Promise;
            public BinaryServerCommand Frame;
            public double SentAt;
        }

        public CommandsConfigurator CommandsConfig { get; set; }
        /// <summary>
        /// Applies both to the connect and to each command, in seconds of Now; with 15, a command
        /// sent at Now 100.0 is rejected on the first Update after 115.0.
        /// </summary>
        public float MaxSecondsTimeOut { get; set; } = 15f;

        protected ISocketService NetworkService { get; private set; }

        /// <summary>
        /// Keyed by frame sequence number, the only thing that ties a response to its command.
        /// </summary>
        private readonly Dictionary<int, PendingCommand> _pending = new Dictionary<int, PendingCommand>();
        /// <summary>
        /// One notice per message id; registering another notice with the same id replaces the
        /// first.
        /// </summary>
        private readonly Dictionary<int, IServerNotice> _notices = new Dictionary<int, IServerNotice>();
        /// <summary>
        /// Started when the object is built; Now is the number of seconds elapsed on it.
        /// </summary>
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        /// <summary>
        /// Non-null only while a connect is in flight; the connect timeout in Update and
        /// OnApplicationBackFromBackground both test it.
        /// </summary>
        private Promise _connecting;
        private double _connectStartedAt;
        private string _host;
        private int _port;
        /// <summary>
        /// Terminate does not reset this, so sequence numbers keep rising across reconnects; the
        /// first command gets 1.
        /// </summary>
        private int _lastSequence;

        /// <summary>
        /// Connects the socket service to host:port. Commands sent before the connection is open
        /// wait for it. The promise rejects with ServerConnectionException when the connect fails.
        /// </summary>
        public IPromise Initialize(ISocketService networkService, string host, int port)
        {
            // Without this, a second Initialize on the same service would hook the four handlers
            // twice and add Update twice, so each frame would be handled twice.
            Terminate();
            NetworkService = networkService;
            _host = host;
            _port = port;
            SetNetworkServiceCallbacks();
            UpdatesManager.AddUpdate(Update);

            _connecting = new Promise();
            // Start time of the connect timeout that Update checks.
            _connectStartedAt = Now;
            EventsManager.SendEvent(new ConnectionStartEvent());
            NetworkService.Connect(host, port);
            return _connecting;
        }

        /// <summary>
        /// Closes the connection and forgets the commands still waiting, without settling them.
        /// </summary>
        public void Terminate()
        {
            if (NetworkService == null)
                return;

            UpdatesManager.RemoveUpdate(Update);
            RemoveNetworkServiceCallbacks();
            NetworkService.Disconnect();
            NetworkService = null;
            _connecting = null;
            _pending.Clear();
        }

        public void RegisterNotice(IServerNotice notice)
        {
            _notices[notice.MessageId] = notice;
        }

        public IPromise SendCommand(IClientServerCommand command)
        {
            Promise promise = new Promise();

            // Mocked commands never reach the socket and get no sequence number; if
            // ProcessMockResponse throws, the promise is rejected with that exception.
            if (CommandsConfig != null && CommandsConfig.IsMocked(command))
            {
                try
                {
                    command.ProcessMockResponse();
                    promise.Resolve();
                }
                catch (Exception e)
                {
                    promise.Reject(e);
                }
                return promise;
            }

            BinaryServerCommand frame = command.GetBinaryCommand();
            frame.Sequence = ++_lastSequence;
            // Registered before sending, so a reply, a timeout or a connection error can always
            // find it.
            _pending[frame.Sequence] = new PendingCommand { Command = command, Promise = promise, Frame = frame, SentAt = Now };
            command.LogRequest();
            // While not connected the frame just waits in _pending for OnConnected to send it, but
            // its SentAt clock is already running, so it can time out before it is ever sent.
            if (NetworkService != null && NetworkService.IsConnected)
                NetworkService.Send(frame);
            return promise;
        }

        /// <summary>
        /// After a long time in the background a dead socket is only noticed now: it is reported
        /// as a lost connection.
        /// </summary>
        public void OnApplicationBackFromBackground()
        {
            // Only when a service exists, its socket is closed and no connect is in flight: the
            // error rejects the pending commands, then the loss triggers a reconnect.
            if (NetworkService != null && !NetworkService.IsConnected && _connecting == null)
            {
                OnConnectionError(new ConnectionError(SocketConnectionErrors.CLOSED, "Connection lost in background"));
                OnConnectionLost();
            }
        }

        private void Update()
        {
            if (NetworkService == null)
                return;

            // Callbacks raised while the service is pumped can end in Terminate, which nulls
            // NetworkService, hence the second check.
            NetworkService.Update();
            if (NetworkService == null)
                return;

            // With 15 seconds and a connect started at Now 3.0, the first Update past 18.0
            // disconnects and reports TIMEOUT; OnConnectionError clears _connecting, so this fires
            // only once.
            if (_connecting != null && Now - _connectStartedAt > MaxSecondsTimeOut)
            {
                NetworkService.Disconnect();
                OnConnectionError(new ConnectionError(SocketConnectionErrors.TIMEOUT, string.Format("Connect to {0}:{1} timed out", _host, _port)));
            }

            // Runs once per frame, so timeouts are detected at frame granularity.
            CheckTimeOuts();
        }

        /// <summary>
        /// Virtual so that a subclass can hook more handlers; RemoveNetworkServiceCallbacks unhooks
        /// only these four.
        /// </summary>
        protected virtual void SetNetworkServiceCallbacks()
        {
            NetworkService.OnConnectedHandler += OnConnected;
            NetworkService.OnConnectionErrorHandler += OnConnectionError;
            NetworkService.OnConnectionLostHandler += OnConnectionLost;
            NetworkService.OnReceivedHandler += OnReceived;
        }

        private void RemoveNetworkServiceCallbacks()
        {
            NetworkService.OnConnectedHandler -= OnConnected;
            NetworkService.OnConnectionErrorHandler -= OnConnectionError;
            NetworkService.OnConnectionLostHandler -= OnConnectionLost;
            NetworkService.OnReceivedHandler -= OnReceived;
        }

        protected void OnConnected()
        {
            // Cleared before anything else runs, so that code reacting to the event or to the
            // resolve already sees no connect in flight.
            Promise connecting = _connecting;
            _connecting = null;

            // Resent over a copy of the table, with their original sequence numbers so replies
            // still match; SentAt is not reset.
            foreach (PendingCommand pending in new List<PendingCommand>(_pending.Values))
                NetworkService.Send(pending.Frame);

            EventsManager.SendEvent(new ConnectionSucceedEvent());
            if (connecting != null)
                connecting.Resolve();
        }

        /// <summary>
        /// A failed connect rejects Initialize; either way the waiting commands are rejected and
        /// ConnectionFailEvent is sent (the game's dialog, whose button sends ConnectionLostEvent).
        /// </summary>
        protected void OnConnectionError(ConnectionError error)
        {
            Debug.LogWarning("Connection error " + error);
            Promise connecting = _connecting;
            _connecting = null;

            // The fail event goes out before any promise is rejected, so its listeners act first.
            EventsManager.SendEvent(new ConnectionFailEvent(error));

            // Copied and cleared before rejecting, so commands sent from rejection handlers land
            // in an empty table and are not rejected here.
            List<PendingCommand> failed = new List<PendingCommand>(_pending.Values);
            _pending.Clear();
            foreach (PendingCommand pending in failed)
                pending.Promise.Reject(new ServerConnectionException(error.message));

            if (connecting != null)
                connecting.Reject(new ServerConnectionException(error.message));
        }

        /// <summary>
        /// Reconnects to the same end point.
        /// </summary>
        protected void OnConnectionLost()
        {
            // The argument is read before Initialize's Terminate nulls the property; that
            // Terminate also clears _pending, so commands still waiting are dropped without being
            // settled.
            Initialize(NetworkService, _host, _port);
        }

        private void OnReceived(BinaryServerCommand frame)
        {
            // Notices are routed by message id alone; an unknown id is logged and dropped, and a
            // notice that throws is only logged.
            if (frame.Kind == BinaryServerCommand.NOTICE)
            {
                IServerNotice notice;
                if (!_notices.TryGetValue(frame.MessageId, out notice))
                {
                    Debug.LogWarning("No notice registered for message " + frame.MessageId);
                    return;
                }
                try
                {
                    notice.ProcessResponse(frame.Data);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                return;
            }

            PendingCommand pending;
            // A response with no pending entry, for example one that already timed out or was
            // cleared on an error, is logged and ignored.
            if (frame.Kind != BinaryServerCommand.RESPONSE || !_pending.TryGetValue(frame.Sequence, out pending))
            {
                Debug.LogWarning("Unexpected frame " + frame);
                return;
            }

            // Removed before processing, so a throwing ProcessResponse cannot leave the entry to
            // time out later.
            _pending.Remove(frame.Sequence);
            try
            {
                // Decodes the body and throws on a server error code above 0; either exception
                // rejects the promise.
                pending.Command.ProcessResponse(frame.Data, frame.ErrorCode);
            }
            catch (Exception e)
            {
                pending.Promise.Reject(e);
                return;
            }
            pending.Promise.Resolve();
        }

        private void CheckTimeOuts()
        {
            // Created only when needed, so a frame with no timeouts allocates nothing.
            List<PendingCommand> timedOut = null;
            foreach (PendingCommand pending in _pending.Values)
            {
                if (Now - pending.SentAt > MaxSecondsTimeOut)
                {
                    if (timedOut == null)
                        timedOut = new List<PendingCommand>();
                    timedOut.Add(pending);
                }
            }
            if (timedOut == null)
                return;

            // Removal happens after the scan because a Dictionary cannot change while it is being
            // enumerated.
            foreach (PendingCommand pending in timedOut)
            {
                _pending.Remove(pending.Frame.Sequence);
                // The event goes out before the rejection, carrying the message id and the limit
                // that was exceeded.
                EventsManager.SendEvent(new CommandTimedOutEvent().Set(pending.Command.MessageId, MaxSecondsTimeOut));
                pending.Promise.Reject(new ServerConnectionException(string.Format("{0} timed out after {1} s", pending.Command.GetType().Name, MaxSecondsTimeOut)));
            }
        }

        private double Now
        {
            get { return _clock.Elapsed.TotalSeconds; }
        }
    }
}
