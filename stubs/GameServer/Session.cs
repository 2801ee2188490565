// Stand-in for the game's server: one client connection and the player logged in on it.
using System.Net.Sockets;
using Core.Net;

namespace GameServer
{
    public class Session
    {
        private readonly TcpClient _client;
        private readonly object _sendLock = new object();
        private readonly string _endPoint;

        public readonly NetworkStream Stream;
        public PlayerState Player;
        /// <summary>
        /// What goes out once the answer to the request being handled has (the client registers
        /// its notices once it has the login's answer).
        /// </summary>
        public System.Action AfterReply;

        public Session(TcpClient client)
        {
            _client = client;
            Stream = client.GetStream();
            _endPoint = client.Client.RemoteEndPoint.ToString();
        }

        public void Send(BinaryServerCommand frame)
        {
            lock (_sendLock)
                frame.WriteTo(Stream);
        }

        /// <summary>
        /// Pushes a notice (its encoded message) to this client.
        /// </summary>
        public void Push(int messageId, byte[] body)
        {
            Send(new BinaryServerCommand(BinaryServerCommand.NOTICE, messageId, 0, BinaryServerCommand.ERROR_NONE, body));
        }

        public void Close()
        {
            _client.Close();
        }

        public override string ToString()
        {
            return Player == null ? _endPoint : "player " + Player.Id;
        }
    }
}
