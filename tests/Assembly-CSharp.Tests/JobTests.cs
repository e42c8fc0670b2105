using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using NGameObject.NControl;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class JobTests
    {
        // Records the events the logic layer raises to the scene's listeners.
        public class Events : DispatchProxy
        {
            public static readonly List<string> Raised = new List<string>();
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Raised.Add(targetMethod.Name);
                return null;
            }
        }

        // The player's start, as StartTests runs it, on to the title's server join screen.
        private static void ToServerJoin()
        {
            Play.Start(false);
            Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
        }

        // A channel of the game's own facade, connected to a local socket and past its open packet.
        private static IChannel OpenChannel(TcpListener listener, out Socket server)
        {
            IChannel channel = Logic.Static.Infra.TryConnect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
            server = listener.AcceptSocket();
            for (int i = 0; i < 500; i++)
            {
                Logic.Static.Infra.Update();
                Reader reader = channel.Read();
                if (reader != null)
                {
                    Assert.Equal(Channel.Opened, reader.Code);
                    return channel;
                }
                Thread.Sleep(10);
            }
            throw new TimeoutException("no open");
        }

        // The title registers its exit handler for the back key: on the server join each press
        // opens or closes the exit popup; a tap on its cancel button (through the touch updater)
        // closes it, one on its OK button quits.
        [Fact]
        public void TheTitlesExitPopupOpensOnTheBackKeyAndClosesOrQuits()
        {
            Isolated.Run(typeof(JobTests), nameof(ExitPopup));
        }

        private static void ExitPopup()
        {
            ToServerJoin();
            NGameObject.NControl.SimpleExitPopup popup = NGameObject.NObject.Static.Instance.Title.SimpleExitPopup.Control;
            Assert.False(popup.IsEnabled());

            Play.Key(KeyCode.Escape);
            Assert.True(popup.IsEnabled());
            Play.Key(KeyCode.Escape);
            Assert.False(popup.IsEnabled());

            Play.Key(KeyCode.Escape);
            Play.Tap("SimpleExitPopup(Clone)/CancelButton");
            Assert.False(popup.IsEnabled());
            Assert.False(FrameLoop.QuitRequested);

            Play.Key(KeyCode.Escape);
            Play.Tap("SimpleExitPopup(Clone)/OkButton");
            Assert.True(FrameLoop.QuitRequested);
        }

        // A field popup's UI row names its prefab; the loader hands the object control to the
        // callback with the prefab's control attached, and opening it puts its back button on top.
        [Fact]
        public void AFieldPopupLoadsAndOpensWithItsBackButton()
        {
            Isolated.Run(typeof(JobTests), nameof(FieldPopup));
        }

        private static void FieldPopup()
        {
            ToServerJoin();
            // Touching the table registers its loader, as the client's table construct does at start.
            Assert.NotNull(ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance);
            Assert.True(Swift.Infra.NSheet.Static.FileList.FileLoad("Client.UI", "ui.csv",
                "Sheet\nCode,Index,ResourcePath\nCode,Index,ResourcePath\nChangeNationPopup,9901,UI/Field/ChangeNationPopup\n"));

            NGameObject.NObject.NField.NControl.ChangeNationPopup loaded = null;
            var popup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeNationPopup>.Load(o => loaded = o);
            Play.Until(() => null != loaded, "the loaded popup", 100);

            Assert.Same(popup, loaded);
            Assert.NotNull(popup.Control);
            Assert.Same(popup.Flyweight, popup.Control.Flyweight);

            popup.Control.Enable(true);
            Assert.True(popup.Control.IsEnabled());
            Assert.Same(popup.Control.CancelButton, StackBackButton.ToArray()[0]);
        }

        // The server's lobby join answer to QA_ReturnLobby, read by the Joining state from the
        // entity's channel: the account's cash and login times land on the account.
        [Fact]
        public void LobbyJoinAnswerLandsOnTheAccount()
        {
            Isolated.Run(typeof(JobTests), nameof(LobbyJoin));
        }

        private static void LobbyJoin()
        {
            ToServerJoin();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Socket server;
            IChannel channel = OpenChannel(listener, out server);
            var state = Logic.Static.Entity.State;
            var gameJoin = Logic.NEvent.Static.GameJoin;
            var events = Logic.NEvent.Static.Base;
            Logic.NEvent.Static.GameJoin = DispatchProxy.Create<Logic.NEvent.IGameJoin, Events>();
            Logic.NEvent.Static.Base = DispatchProxy.Create<Logic.NEvent.IBase, Events>();
            Events.Raised.Clear();
            Logic.Static.Entity.Channel = channel;
            try
            {
                Logic.NPerform.NGame.NJoin.QA_ReturnLobby.Send();

                var writer = new Writer(0x10030104u);
                writer.Write((byte)0);                      // ack: success
                writer.Write(new DateTime(2026, 1, 2));     // server time
                writer.Write(1234L);                        // cash
                writer.Write(new DateTime(2026, 1, 1));     // last login
                writer.Write(new DateTime(2025, 12, 31));   // last logout
                writer.Write((byte)3);                      // character slots
                writer.Write(0);                            // characters
                writer.Write(0);                            // count limits
                writer.Write((byte)0);                      // time records
                writer.Write(0);                            // account limiters
                server.Send(writer.ToArray());

                for (int i = 0; i < 500 && !Logic.Static.Entity.IsRun; i++)
                {
                    Logic.Static.Infra.Update();
                    Logic.Static.Entity.OnMessage();
                    Thread.Sleep(10);
                }

                Assert.True(Logic.Static.Entity.IsRun);
                Assert.Equal(1234L, Logic.Static.Entity.Account.Cash);
                Assert.Equal(new DateTime(2026, 1, 1), Logic.Static.Entity.Account.LastLoginTime);
                Assert.Contains("OnJoinLobby", Events.Raised);
            }
            finally
            {
                Logic.Static.Entity.Channel = null;
                Logic.Static.Entity.State = state;
                Logic.NEvent.Static.GameJoin = gameJoin;
                Logic.NEvent.Static.Base = events;
                server.Close();
                listener.Stop();
            }
        }
    }
}
