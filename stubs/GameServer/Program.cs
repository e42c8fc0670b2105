// Stands in for the game's login and game servers and its web server: started before the player,
// it listens where the client's settings (Resources/Xml/BuildIn/Version.xml) point and runs until
// it is stopped.
//   dotnet run --project stubs/GameServer [-- --login-port N] [--game-port N] [--http-port N]
// A port of 0 takes a free one; the lines printed at the start say which.
using System;
using System.IO;
using System.Linq;
using Version = ClientLogic.NXml.Version;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string ip = Version.GetLoginServerIP(Version.LatestVersion);
            int loginPort = int.Parse(Version.GetLoginServerPort(Version.LatestVersion));
            int gamePort = loginPort + 1;
            int httpPort = new Uri(Version.DefaultAppURL).Port;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int value = int.Parse(args[i + 1]);
                switch (args[i])
                {
                case "--login-port": loginPort = value; break;
                case "--game-port": gamePort = value; break;
                case "--http-port": httpPort = value; break;
                default:
                    Console.Error.WriteLine("Unknown argument " + args[i]);
                    return 1;
                }
            }

            World world = new World(Version.ServerWorldTree.Keys.OrderBy(index => index), 2, 100, ip, gamePort);
            Server server = new Server(world);
            server.Listen(EKind.Login, ip, loginPort);
            world.GamePort = server.Listen(EKind.Game, ip, gamePort);
            Web.Listen(Path.Combine(AppContext.BaseDirectory, "www"), ip, httpPort);

            // Runs until it is stopped (Ctrl+C, or its process ended).
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
