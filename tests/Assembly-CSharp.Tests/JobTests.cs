using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using NBase.NObject;
using NGameObject.NControl;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using UIBase.NComponent;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class JobTests
    {
        private class Handler : IHandler
        {
            public int Ups;
            public void OnDown() { }
            public void OnHover() { }
            public void OnLongDown() { }
            public void OnUp() { Ups++; }
        }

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

        // The player's start, as StartTests runs it, up to the title scene.
        private static void Started()
        {
            if (null != NHandler.Main.Instance)
            {
                return;
            }
            new GameObject("UIMain").AddComponent<UIBase.UIMain>();
            new GameObject("Main").AddComponent<NHandler.Main>();
            for (int frame = 0; frame < 300 && null == NGameObject.NObject.Static.Instance.Title; frame++)
            {
                FrameLoop.RunFrame();
                NGameObject.NObject.Logo logo = NGameObject.NObject.Static.Instance.Logo;
                if (null != logo)
                {
                    logo.LogoControl.Control.SpriteAnim.Repeat = false;
                }
            }
        }

        // The lobby's back-key handler, registered for Escape, as the keyboard updater runs it on the
        // key's release; it ignores the key while there is no channel, so a connected one is set.
        private static void PressBackKey()
        {
            Type exitType = typeof(StackBackButton).Assembly.GetType("NGameProcess.NLobby.NHandler.NControl.Exit");
            var exit = (IHandler)Activator.CreateInstance(exitType, true);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Socket server;
            Logic.Static.Entity.Channel = OpenChannel(listener, out server);
            try
            {
                exit.OnUp();
            }
            finally
            {
                Logic.Static.Entity.Channel = null;
                server.Close();
                listener.Stop();
            }
        }

        private static CUIButton Button(Handler handler)
        {
            var button = new GameObject("Button").AddComponent<CUIButton>();
            button.Handler = handler;
            return button;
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

        // The button's own state objects take a press and then a release as the touch updater hands them on.
        [Fact]
        public void ButtonPressAndReleaseReachTheHandlersOnUp()
        {
            Started();
            var handler = new Handler();
            CUIButton button = Button(handler);

            button.State.Detect(CUIButton.ETouch.Press, 0, button);
            Assert.True(button.Pressed);
            Assert.Equal(0, handler.Ups);

            button.State.Detect(CUIButton.ETouch.Release, 0, button);
            Assert.False(button.Pressed);
            Assert.Equal(1, handler.Ups);
        }

        // The lobby's back-key handler drops hidden entries and presses the topmost live back
        // button only. The lobby constructor registers it for Escape and the keyboard updater runs
        // its OnUp on the key's release; the class is internal to the game and the stand-in's
        // Input holds no key, so the test takes it by name and runs that OnUp (PressBackKey).
        [Fact]
        public void BackKeyPressesTheTopmostLiveBackButton()
        {
            while (StackBackButton.Count > 0)
            {
                StackBackButton.Pop();
            }
            var lower = new Handler();
            var upper = new Handler();
            var hidden = new Handler();
            StackBackButton.Push(Button(lower));
            StackBackButton.Push(Button(upper));
            CUIButton gone = Button(hidden);
            StackBackButton.Push(gone);
            gone.gameObject.SetActive(false);

            PressBackKey();

            Assert.Equal(0, hidden.Ups);
            Assert.Equal(1, upper.Ups);
            Assert.Equal(0, lower.Ups);
            Assert.Equal(2, StackBackButton.Count);
            while (StackBackButton.Count > 0)
            {
                StackBackButton.Pop();
            }
        }

        // A field popup's UI row names its prefab; the loader hands the object control to the
        // callback with the prefab's control attached, opening it pushes its back button, and the
        // back key runs that button, whose handler unloads the popup.
        [Fact]
        public void AFieldPopupLoadsOpensAndClosesThroughTheBackKey()
        {
            Started();
            // The title's resource step sets where resources come from, as the client settings say.
            NBase.NObject.Static.Instance.RemoteResource = ClientLogic.NXml.Config.ResourcePatchUse;
            // The depth manager prefab the UI root loads carries its manager; the blank stand-in
            // prefab gets it here, and a UI root woken after that loads it.
            if (null == UIBase.UIMain.Instance.DepthManager)
            {
                ((GameObject)Resources.Load(UIBase.ReferenceCollection.Path.MANAGER_PATH + "UIDepthManager")).AddComponent<UIBase.DepthManager>();
                new GameObject("UIMain").AddComponent<UIBase.UIMain>();
            }
            // Touching the table registers its loader, as the client's table construct does at start.
            Assert.NotNull(ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance);
            Assert.True(Swift.Infra.NSheet.Static.FileList.FileLoad("Client.UI", "ui.csv",
                "Sheet\nCode,Index,ResourcePath\nCode,Index,ResourcePath\nChangeNationPopup,9901,UI/Field/ChangeNationPopup\n"));

            NGameObject.NObject.NField.NControl.ChangeNationPopup loaded = null;
            var popup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeNationPopup>.Load(o => loaded = o);
            for (int frame = 0; frame < 100 && null == loaded; frame++)
            {
                FrameLoop.RunFrame();
            }

            Assert.Same(popup, loaded);
            Assert.NotNull(popup.Control);
            Assert.Same(popup.Flyweight, popup.Control.Flyweight);

            // Opened as the nation button's load callback opens it; its back button is its cancel,
            // whose handler unloads it.
            var field = (NGameObject.NObject.Field)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(NGameObject.NObject.Field));
            NGameObject.NObject.Static.Instance.Field = field;
            field.ChangeNationPopup = popup;
            try
            {
                popup.Control.Enable(true);
                popup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NChangeNationPopup.Cancel();
                Assert.True(popup.Control.IsEnabled());

                PressBackKey();
            }
            finally
            {
                NGameObject.NObject.Static.Instance.Field = null;
            }

            Assert.Null(field.ChangeNationPopup);
            Assert.Null(popup.Control);
            Assert.True(popup.Resource.DestroyWait);
        }

        // The server's lobby join answer to QA_ReturnLobby, read by the Joining state from the
        // entity's channel: the account's cash and login times land on the account.
        [Fact]
        public void LobbyJoinAnswerLandsOnTheAccount()
        {
            Started();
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
