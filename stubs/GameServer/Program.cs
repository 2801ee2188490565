// Stand-in for the game's server: the command line entry point.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/GameServer -- --port N [--proto-version V] [--data DIR] [--event-seconds S] [--mtf-season-seconds S]
        /// (DIR: the client's Data folder, found from the server's own folder when not given, whose Resources hold the balancing the server applies;
        /// S: for a run, the scheduled events' cycle in place of the balancing's, its cooldown in the same share, or the season's length);
        /// the gateway stand-in listens on the next port, where Start names it to the client
        /// </summary>
        public static int Main(string[] args)
        {
            int port = -1;
            string protoVersion = null;
            string data = null;
            int eventSeconds = 0;
            int mtfSeasonSeconds = 0;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                    int.TryParse(args[i + 1], out port);
                else if (args[i] == "--proto-version")
                    protoVersion = args[i + 1];
                else if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--event-seconds")
                    int.TryParse(args[i + 1], out eventSeconds);
                else if (args[i] == "--mtf-season-seconds")
                    int.TryParse(args[i + 1], out mtfSeasonSeconds);
            }
            if (port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer --port N [--proto-version V] [--data DIR] [--event-seconds S] [--mtf-season-seconds S]");
                return 1;
            }

            if (protoVersion == null)
                Console.WriteLine("No --proto-version: the version check answers none, which the client reports as a mismatch");

            World world = new World(protoVersion);
            world.LoadConsumables(System.IO.Path.Combine(data ?? BuildingRules.FindData(), "Resources"));
            foreach (QuestRules.EventCharacteristic characteristic in world.QuestRules.EventCharacteristics)
                if (eventSeconds > 0)
                {
                    characteristic.CooldownSeconds = (int)((long)characteristic.CooldownSeconds * eventSeconds / characteristic.CycleSeconds);
                    characteristic.CycleSeconds = eventSeconds;
                }
            if (mtfSeasonSeconds > 0)
                world.QuestRules.MtfSeasonSeconds = mtfSeasonSeconds;
            Server server = new Server(world);
            server.Start(port);
            Console.WriteLine("Game server listening on 127.0.0.1:" + server.Port);
            Gateway gateway = new Gateway(server, "QA");
            gateway.Start(server.Port + 1);
            Console.WriteLine("Gateway listening on " + gateway.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
