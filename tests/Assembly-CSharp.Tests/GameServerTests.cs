/*
 * Runs the client's logic layer against a game server process started from GameServer.dll. The
 * scene is started up to the title, and the logic layer's event interfaces are swapped for
 * recording proxies. The client logs in, moves to a channel and runs. The test then closes the
 * channel with the session marked reconnectable and pumps until the lobby join event comes again,
 * checking the first events and the channel's group. Nothing advances except through Pump.
 * Finally, the events, state and channel are restored and the server process is killed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GameServerTests
    {
        // Records the events the logic layer raises to the scene's listeners.
        public class Events : DispatchProxy
        {
            /// <summary>
            /// Shared by every proxy the test makes, so it holds one ordered list of method names
            /// across all five interfaces; being static, it is cleared before each phase.
            /// </summary>
            public static readonly List<string> Raised = new List<string>();
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // Arguments are not kept, so the checks compare method names only.
                Raised.Add(targetMethod.Name);
                return null;
            }
        }

        // The player's start, as StartTests runs it, up to the title scene.
        private static void Started()
        {
            // Returns at once when Main already exists, so the scene is started only once per
            // process.
            if (null != NHandler.Main.Instance)
            {
                return;
            }
            new UnityEngine.GameObject("UIMain").AddComponent<UIBase.UIMain>();
            new UnityEngine.GameObject("Main").AddComponent<NHandler.Main>();
            // Runs up to 300 frames until the title exists; on each frame the logo, when present,
            // has its animation's Repeat cleared.
            for (int frame = 0; frame < 300 && null == NGameObject.NObject.Static.Instance.Title; frame++)
            {
                UnityEngine.FrameLoop.RunFrame();
                NGameObject.NObject.Logo logo = NGameObject.NObject.Static.Instance.Logo;
                if (null != logo)
                {
                    logo.LogoControl.Control.SpriteAnim.Repeat = false;
                }
            }
        }

        // Pumps the game's network facade and entity, as the game's frames do, until done holds.
        private static void Pump(Func<bool> done)
        {
            // Up to 1000 rounds of 10 ms sleep, about ten seconds, each updating the network and
            // handling the entity's messages; if done still fails, the assert message names the
            // state and the events raised so far.
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Logic.Static.Infra.Update();
                Logic.Static.Entity.OnMessage();
                Thread.Sleep(10);
            }
            Assert.True(done(), "state " + Logic.Static.Entity.State.GetName() + ", events " + string.Join(",", Events.Raised));
        }

        // The stand-in (stubs/GameServer) in its own process on free ports; the login port it prints.
        private static Process StartServer(out int loginPort)
        {
            // Passes port 0 for all three listeners and reads the login port back from the first
            // output line, so the test needs no fixed port.
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" --login-port 0 --game-port 0 --http-port 0");
            info.RedirectStandardOutput = true;
            info.UseShellExecute = false;
            Process server = Process.Start(info);
            string line = server.StandardOutput.ReadLine();
            Assert.StartsWith("Login server listens on 127.0.0.1:", line);
            loginPort = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
            return server;
        }

        // After a closed connection of a session that can be taken up again (Session.Reconnectable,
        // as the field has it), Init logs in again and asks for the away to the group of the channel
        // that the develop away chose, so the game server's lobby join comes again.
        [Fact]
        public void InitLogsInAgainAfterAClosedConnectionAndAsksForTheSameGroup()
        {
            Started();
            int loginPort;
            Process server = StartServer(out loginPort);
            var state = Logic.Static.Entity.State;
            // Keeps the five listeners so that finally can put them back.
            var saved = new object[] { Logic.NEvent.Static.Base, Logic.NEvent.Static.Login, Logic.NEvent.Static.GameJoin, Logic.NEvent.Static.GameResult, Logic.NEvent.Static.GameWorld };
            Logic.NEvent.Static.Base = DispatchProxy.Create<Logic.NEvent.IBase, Events>();
            Logic.NEvent.Static.Login = DispatchProxy.Create<Logic.NEvent.ILogin, Events>();
            Logic.NEvent.Static.GameJoin = DispatchProxy.Create<Logic.NEvent.IGameJoin, Events>();
            Logic.NEvent.Static.GameResult = DispatchProxy.Create<Logic.NEvent.IGameResult, Events>();
            Logic.NEvent.Static.GameWorld = DispatchProxy.Create<Logic.NEvent.IGameWorld, Events>();
            Events.Raised.Clear();
            try
            {
                // Logs in by the develop path to the server's login port with the config version
                // and a guest account; the flag and remaining strings are passed as they stand.
                Logic.NPerform.NLogin.CN_IdLogin.SendDev("127.0.0.1", (ushort)loginPort, ClientLogic.NXml.Config.Version, string.Empty, "guest1", false, "test");
                Pump(() => Events.Raised.Contains("OnLogin"));
                // GroupTree must have key 1; the loop sends only the first channel key of that
                // group and stops, and with no channels nothing is sent, so the next Pump fails.
                Logic.NFeature.GameServer.Group group = Logic.Static.Entity.GameServer.GroupTree[1];
                foreach (ushort infraIndex in group.ChannelTree.Keys)
                {
                    Logic.NPerform.NLogin.CN_AwayDevelop.Send(infraIndex);
                    break;
                }
                Pump(() => Logic.Static.Entity.IsRun);

                // Events from the first login are dropped, so the order after the disconnect is
                // checked on its own.
                Events.Raised.Clear();
                Logic.Static.Entity.Session.Reconnectable = true;
                Logic.Static.Infra.TryDisconnect(Logic.Static.Entity.Channel, "test");
                Pump(() => Events.Raised.Contains("OnJoinLobby"));
                // The first two events after the disconnect must be the pause and then the new
                // login.
                Assert.Equal(new[] { "OnPause", "OnLogin" }, Events.Raised.GetRange(0, 2));
                // The reconnect must land in the same group as the first away.
                Assert.Equal(group.Index, Logic.Static.Entity.GameServer.ConnectedChannel.Group.Index);
            }
            finally
            {
                // Resets both session flags so later tests in the process do not start paused or
                // reconnectable.
                Logic.Static.Entity.Session.Reconnectable = false;
                Logic.Static.Entity.Session.Pause = false;
                if (null != Logic.Static.Entity.Channel)
                {
                    Logic.Static.Infra.TryDisconnect(Logic.Static.Entity.Channel, "test");
                    // One Update follows the disconnect, as in Pump, before the channel reference
                    // is cleared.
                    Logic.Static.Infra.Update();
                }
                Logic.Static.Entity.Channel = null;
                Logic.Static.Entity.State = state;
                Logic.NEvent.Static.Base = (Logic.NEvent.IBase)saved[0];
                Logic.NEvent.Static.Login = (Logic.NEvent.ILogin)saved[1];
                Logic.NEvent.Static.GameJoin = (Logic.NEvent.IGameJoin)saved[2];
                Logic.NEvent.Static.GameResult = (Logic.NEvent.IGameResult)saved[3];
                Logic.NEvent.Static.GameWorld = (Logic.NEvent.IGameWorld)saved[4];
                // The server is killed and awaited last, after the client has let go of its
                // channel.
                server.Kill();
                server.WaitForExit();
            }
        }
    }
}
