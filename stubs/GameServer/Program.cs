// Stand-in for the game's server: the command line entry point.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/GameServer -- --port N [--proto-version V]
        /// </summary>
        public static int Main(string[] args)
        {
            int port = -1;
            string protoVersion = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                    int.TryParse(args[i + 1], out port);
                else if (args[i] == "--proto-version")
                    protoVersion = args[i + 1];
            }
            if (port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer --port N [--proto-version V]");
                return 1;
            }

            if (protoVersion == null)
                Console.WriteLine("No --proto-version: the version check answers none, which the client reports as a mismatch");

            Server server = new Server(new World(protoVersion));
            server.Start(port);
            Console.WriteLine("Game server listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
