// Stand-in for the game's server: the listener on 127.0.0.1 and the dispatch of each request to
// the handler of its message id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;
using Core.Net;
using SilentOrbit.ProtocolBuffers;

namespace GameServer
{
    public delegate Reply Handler(Session session, byte[] body);

    public class Server
    {
        private readonly Dictionary<int, Handler> _handlers = new Dictionary<int, Handler>();
        private readonly Dictionary<long, Session> _online = new Dictionary<long, Session>();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly object _worldLock = new object();
        private TcpListener _listener;
        private volatile bool _stopped;

        public readonly World World;

        /// <summary>
        /// Held while the world changes (each request, each second's marches); a reader on another thread takes it too.
        /// </summary>
        public object WorldLock
        {
            get { return _worldLock; }
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public Server(World world)
        {
            World = world;
            AccountHandlers.Register(this);
            PlayerHandlers.Register(this);
            BuildingHandlers.Register(this);
            UnitsHandlers.Register(this);
            HeroHandlers.Register(this);
            ChatHandlers.Register(this);
            AllianceHandlers.Register(this);
            MailHandlers.Register(this);
            QuestHandlers.Register(this);
            InventoryHandlers.Register(this);
            WorldMapHandlers.Register(this);
            CraftingHandlers.Register(this);
        }

        /// <summary>
        /// Adds the handler of one message id; the request body is decoded as TRequest.
        /// </summary>
        public void On<TRequest>(int messageId, Func<Session, TRequest, Reply> handle) where TRequest : IProtoBuf, new()
        {
            _handlers[messageId] = (session, body) =>
            {
                TRequest request = new TRequest();
                request.ToObject(body);
                return handle(session, request);
            };
        }

        /// <summary>
        /// Logs the player in on this session. A session where the same player was logged in gets a
        /// LogoutUpdateNotice (205) and loses the player.
        /// </summary>
        public void LogIn(Session session, PlayerState player)
        {
            Session previous;
            if (_online.TryGetValue(player.Id, out previous) && previous != session)
            {
                previous.Player = null;
                Log(previous, "logged out: player " + player.Id + " logged in elsewhere");
                try
                {
                    previous.Push(205, new LogoutUpdateNotice().ToBytes());
                }
                catch (IOException)
                {
                }
            }
            _online[player.Id] = session;
            session.Player = player;
        }

        /// <summary>
        /// The session's player logs out; the session stays open.
        /// </summary>
        public void LogOut(Session session)
        {
            Session online;
            if (session.Player != null && _online.TryGetValue(session.Player.Id, out online) && online == session)
                _online.Remove(session.Player.Id);
            session.Player = null;
        }

        /// <summary>
        /// Pushes a notice to every connected client.
        /// </summary>
        public void PushToAll(int messageId, byte[] body)
        {
            lock (_worldLock)
            {
                foreach (Session session in _sessions)
                {
                    try
                    {
                        session.Push(messageId, body);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        public bool IsOnline(PlayerState player)
        {
            lock (_worldLock)
                return _online.ContainsKey(player.Id);
        }

        /// <summary>
        /// Pushes a notice to the player's client, if the player is online.
        /// </summary>
        public void PushTo(PlayerState player, int messageId, byte[] body)
        {
            lock (_worldLock)
            {
                Session session;
                if (!_online.TryGetValue(player.Id, out session))
                    return;
                try
                {
                    session.Push(messageId, body);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Listens on 127.0.0.1 only; port 0 takes a free port (see Port).
        /// </summary>
        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" }.Start();
            new Thread(MarchLoop) { IsBackground = true, Name = "GameServer marches" }.Start();
        }

        /// <summary>
        /// The marches move on with the clock each second, whether or not the map is read (their
        /// players are told of each change), then what runs EachSecond.
        /// </summary>
        private void MarchLoop()
        {
            while (!_stopped)
            {
                Thread.Sleep(1000);
                lock (_worldLock)
                {
                    try
                    {
                        World.AdvanceMarches();
                        if (EachSecond != null)
                            EachSecond();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("{0:HH:mm:ss} marches: {1}", DateTime.Now, e);
                    }
                }
            }
        }

        /// <summary>
        /// Runs each second with the marches (under the world's lock).
        /// </summary>
        public Action EachSecond;

        public void Stop()
        {
            _stopped = true;
            _listener.Stop();
            lock (_worldLock)
            {
                foreach (Session session in _sessions)
                    session.Close();
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(client);
                new Thread(() => Serve(session)) { IsBackground = true, Name = "GameServer session" }.Start();
            }
        }

        private void Serve(Session session)
        {
            Log(session, "connected");
            lock (_worldLock)
                _sessions.Add(session);
            try
            {
                BinaryServerCommand frame;
                while ((frame = BinaryServerCommand.ReadFrom(session.Stream)) != null)
                {
                    if (frame.Kind != BinaryServerCommand.REQUEST)
                        continue;
                    // Answered under the world's lock, as the notices are pushed: no later notice goes out before it.
                    lock (_worldLock)
                    {
                        Reply reply = Dispatch(session, frame);
                        session.Send(new BinaryServerCommand(BinaryServerCommand.RESPONSE, frame.MessageId, frame.Sequence, reply.ErrorCode, reply.Body));
                    }
                    System.Action after = session.AfterReply;
                    session.AfterReply = null;
                    if (after != null)
                        after();
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Log(session, "disconnected");
            lock (_worldLock)
            {
                _sessions.Remove(session);
                Session online;
                if (session.Player != null && _online.TryGetValue(session.Player.Id, out online) && online == session)
                    _online.Remove(session.Player.Id);
            }
            session.Close();
        }

        /// <summary>
        /// Called under the world's lock (Serve), which the answer is sent under too.
        /// </summary>
        private Reply Dispatch(Session session, BinaryServerCommand frame)
        {
            Handler handler;
            if (!_handlers.TryGetValue(frame.MessageId, out handler))
            {
                Log(session, string.Format("request {0} seq {1}: no handler", frame.MessageId, frame.Sequence));
                return ErrorReply("No handler for message " + frame.MessageId);
            }

            Reply reply;
            try
            {
                reply = handler(session, frame.Data);
            }
            catch (Exception e)
            {
                Log(session, string.Format("request {0} seq {1}: failed: {2}", frame.MessageId, frame.Sequence, e));
                return ErrorReply("Request " + frame.MessageId + " failed: " + e.Message);
            }
            Log(session, string.Format("request {0} seq {1}: {2}", frame.MessageId, frame.Sequence,
                reply.ErrorCode == BinaryServerCommand.ERROR_NONE ? "ok" : "error " + reply.ErrorCode));
            return reply;
        }

        /// <summary>
        /// Responses carry their Error as field 1, so a body holding only that field reads as the
        /// error of whichever response the client expects.
        /// </summary>
        private static Reply ErrorReply(string message)
        {
            ErrorMessage error = new ErrorMessage { Code = ErrorCodes.UNKNOWN, Message = message };
            using (MemoryStream body = new MemoryStream())
            {
                body.WriteByte(10);
                ProtocolParser.WriteBytes(body, error.ToBytes());
                return Reply.Fail(body.ToArray());
            }
        }

        private static void Log(Session session, string text)
        {
            Console.WriteLine("{0:HH:mm:ss} [{1}] {2}", DateTime.Now, session, text);
        }
    }
}
