// Stand-in for the game's gateway: the HTTP service (on 127.0.0.1 only) that tells a client which
// game server its account plays on. POST <gateway>/client/v1/environment/<environment>/gameserver
// with a JSON body naming the account's email, or for a new player the device id; the answer is
// {"address": host, "port": port as text} of the world's game server.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class Gateway
    {
        private readonly Server _server;
        private readonly string _environment;
        private HttpListener _listener;

        /// <summary>
        /// The lookups answered with a game server.
        /// </summary>
        public int Lookups;

        public int Port { get; private set; }

        /// <summary>
        /// The gateway's address as a client is configured with it.
        /// </summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public Gateway(Server server, string environment)
        {
            _server = server;
            _environment = environment;
        }

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free port (see Port).
        /// </summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "GameServer gateway" }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                int status;
                string answer = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body, out status);
                Console.WriteLine("{0:HH:mm:ss} [gateway] {1} {2}: {3}", DateTime.Now, context.Request.HttpMethod, context.Request.Url.AbsolutePath, status);

                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The answer's JSON and its HTTP status: 404 for another path or environment, or an email
        /// no account has; 400 for a body naming neither an email nor a device id.
        /// </summary>
        private string Answer(string method, string path, string body, out int status)
        {
            status = 404;
            if (method != "POST" || path != "/client/v1/environment/" + _environment + "/gameserver")
                return "{\"error\":\"Not found\"}";

            string email = null;
            string deviceId = null;
            try
            {
                using (JsonDocument request = JsonDocument.Parse(body))
                {
                    JsonElement value;
                    if (request.RootElement.TryGetProperty("email", out value))
                        email = value.GetString();
                    if (request.RootElement.TryGetProperty("deviceId", out value))
                        deviceId = value.GetString();
                }
            }
            catch (JsonException)
            {
            }

            if (string.IsNullOrEmpty(email) && string.IsNullOrEmpty(deviceId))
            {
                status = 400;
                return "{\"error\":\"No email or device id\"}";
            }
            // A new device plays on this world's server; an email must be an account's.
            if (!string.IsNullOrEmpty(email) && _server.World.FindByEmail(email) == null)
                return JsonSerializer.Serialize(new { error = "No account for " + email });

            Interlocked.Increment(ref Lookups);
            status = 200;
            return JsonSerializer.Serialize(new { address = "127.0.0.1", port = _server.Port.ToString() });
        }
    }
}
