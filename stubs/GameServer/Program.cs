// Stands in for the game's login and game servers and its web server: started before the player,
// it listens where the client's settings (Resources/Xml/BuildIn/Version.xml) point and runs until
// it is stopped.
//   dotnet run --project stubs/GameServer [-- --login-port N] [--game-port N] [--http-port N]
//                                         [--contents NAME,NAME]
//                                         [--mini-dungeon-seconds N]
// A port of 0 takes a free one; the lines printed at the start say which. The contents are names of
// Logic.NConfig.NContents.Container.EType that the game server serves (none unless named).
// The mini dungeon's seconds give every run that time instead of its PlayTime row's minutes.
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
            string contents = string.Empty;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                case "--login-port": loginPort = int.Parse(value); break;
                case "--game-port": gamePort = int.Parse(value); break;
                case "--http-port": httpPort = int.Parse(value); break;
                case "--contents": contents = value; break;
                case "--mini-dungeon-seconds": Parts.MiniDungeon.PlaySeconds = int.Parse(value); break;
                default:
                    Console.Error.WriteLine("Unknown argument " + args[i]);
                    return 1;
                }
            }

            World world = new World(Version.ServerWorldTree.Keys.OrderBy(index => index), 2, 100, ip, gamePort);
            foreach (string name in contents.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                world.Contents.Add((uint)Enum.Parse<Logic.NConfig.NContents.Container.EType>(name));
            }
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
