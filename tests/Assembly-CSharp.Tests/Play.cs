using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The program as the player runs it, for a test run through Isolated: the start scene's objects,
    // then the user's actions as the player hands them on (a tap begins on one frame and ends on the
    // next, a key is held for one frame, text goes to the open keyboard), and frames until what the
    // test waits for holds. The server stand-in runs in its own process on the settings' ports.
    public static class Play
    {
        private static Process server;
        private static readonly List<string> serverLines = new List<string>();

        // The lines that the server stand-in has printed so far, taken under the lock that its
        // output's reader adds them under, so that a test's count never meets a line being added.
        public static List<string> ServerLines
        {
            get { lock (serverLines) return new List<string>(serverLines); }
        }

        public static void Start(bool withServer, string serverArguments = "")
        {
            if (withServer)
            {
                var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" " + serverArguments);
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                server = Process.Start(info);
                server.OutputDataReceived += (sender, e) => { lock (serverLines) { if (e.Data != null) serverLines.Add(e.Data); } };
                server.BeginOutputReadLine();
                // Its web server is the last to listen.
                for (int wait = 0; wait < 600 && !Printed("Http server listens"); wait++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(Printed("Http server listens"), "the server stand-in did not start");
            }
            new GameObject("UIMain").AddComponent<UIBase.UIMain>();
            UIBase.InputBlocker blocker = new GameObject("InputBlocker").AddComponent<UIBase.InputBlocker>();
            blocker.Panel = new GameObject("Panel").AddComponent<UIPanel>();
            blocker.Panel.transform.parent = blocker.transform;
            blocker.Panel.gameObject.SetActive(false);
            new GameObject("Main").AddComponent<NHandler.Main>();
        }

        public static bool Printed(string start)
        {
            lock (serverLines)
            {
                return serverLines.Exists(line => line.StartsWith(start));
            }
        }

        // The way into the field that a new player takes: the guest logs in and joins the first
        // channel, creates a character of the given nickname in the lobby and starts with it.
        public static void EnterField(string nickname)
        {
            Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
            NGameObject.NControl.ServerJoin2 serverJoin = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
            Tap("LoginButton");
            Until(() => serverJoin.GroupList.gameObject.activeInHierarchy, "the group list");
            Tap("BigSizeItem/FrameButton");
            Tap("ChannelList/List/ScrollView/Item(Clone)/Button");
            Tap("JoinPopup/JoinButton");

            Until(() => null != UnityEngine.GameObject.Find("RaceSelect(Clone)/CreateButton"), "the lobby's race choice");
            Tap("RaceSelect(Clone)/CreateButton");
            Until(() => null != UnityEngine.GameObject.Find("CharacterCreate2(Clone)/Human/CustomizeDialog/ConfirmButton"), "the customize dialog");
            Tap("CharacterCreate2(Clone)/Human/CustomizeDialog/ConfirmButton");
            Until(() => null != UnityEngine.GameObject.Find("CharacterCreate2(Clone)/Human/NickNameDialog/ConfirmButton"), "the nickname dialog");
            Tap("CharacterCreate2(Clone)/Human/NickNameDialog/NickNameInputButton");
            Type(nickname);
            Tap("CharacterCreate2(Clone)/Human/NickNameDialog/ConfirmButton");
            NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
            Until(() => null != lobby.CharacterSelect.Control.SelectedItem, "the new character selected");
            Tap("StartGameButton");

            Until(() => null != NGameObject.NObject.Static.Instance.Field && Logic.Static.Entity.User.Sync, "the field's world open");
            // On a slow run the world's sync can come before the main interface's buttons have their handlers.
            Until(() => null != NGameObject.NObject.Static.Instance.Field.MainInterface?.Control?.ControlContainer?.RightButton?.Handler, "the main interface's buttons");
            // The join's auto play is taken again once the player stands in the world (the world's
            // restore): a tap that ends it before that is undone.
            Until(() => { lock (serverLines) return serverLines.Exists(line => line.Contains(nickname + " starts auto play")); }, "the auto play taken again");
        }

        // The developer console: the option menu's window, then its old option (a developer build's).
        public static void OpenConsole()
        {
            Tap("OptionMenu/Button");
            Wait(30);
            Tap("BtnOldOption");
            Wait(30);
        }

        // A channel move from the old option window's channel list to channel 2, until the field
        // there is open.
        public static void MoveChannel()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Tap("OptionMenu/Button");
            Until(() => null != field.NewOption && null != field.NewOption.Control, "the option window");
            Tap("BtnOldOption");
            Until(() => null != field.Option && null != field.Option.Control, "the old option window");
            Tap("selectChannelButton");
            Until(() => null != field.SelectChannel && null != field.SelectChannel.Control, "the channel window");
            Tap("item index:1");
            Tap("MoveButton");
            Until(() => Logic.Static.Entity.User.Sync && 2 == Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex, "the field in channel 2");
        }

        // A line typed into the open developer console's command input, which sends it.
        public static void Command(string line)
        {
            Tap("commandInputButton");
            Type(line);
        }

        // The back key twice: the old option closes, then the option window.
        public static void CloseConsole()
        {
            Key(KeyCode.Escape);
            Wait(10);
            Key(KeyCode.Escape);
            Wait(20);
        }

        // The back key once, until the old option is closed.
        public static void CloseOldOption()
        {
            Key(KeyCode.Escape);
            Until(() => null == NGameObject.NObject.Static.Instance.Field.Option, "the old option closed");
        }

        // The main interface's bag button, until the bag is open.
        public static void OpenBag()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Tap("InvenMenu/Button");
            Until(() => null != field.Bag && null != field.Bag.Control, "the bag");
        }

        // The open bag's shown slot of the item with that icon, tapped until its item popup is open.
        public static void TapBagItem(string icon)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var slot = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                .First(each => each.gameObject.activeInHierarchy && each.ItemIcon.Sprite.spriteName == icon);
            Input.Tap(slot.SlotButton.gameObject);
            Wait(2);
            Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
        }

        // The menu's quick contents button, until its popup is open.
        public static void OpenQuickContents()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Tap("MenuButton");
            Tap("QuickContent/Button");
            Until(() => null != field.QuickContentsPopup && null != field.QuickContentsPopup.Control, "the quick contents");
        }

        private static bool polling;

        // Whether the server stand-in printed a line holding the text. It prints a request's line
        // after its answer is sent, so outside Until's own polling the line is awaited a little.
        public static bool ServerSaid(string text)
        {
            for (int tries = polling ? 19 : 0; ; tries++)
            {
                lock (serverLines)
                {
                    if (serverLines.Exists(line => line.Contains(text)))
                        return true;
                }
                if (19 <= tries)
                    return false;
                Thread.Sleep(25);
            }
        }

        public static void Stop()
        {
            if (server != null)
            {
                server.Kill();
                server.WaitForExit();
                server = null;
            }
        }

        // Runs frames, a millisecond apart so the network's answers come in, until done holds, or
        // until the frames have run (for what frames pace) and two milliseconds a frame have passed
        // on the clock (for what the clock paces: the walk, the server's times), at any frame rate.
        public static void Until(Func<bool> done, string what, int frames = 5000)
        {
            polling = true;
            try
            {
                Stopwatch clock = Stopwatch.StartNew();
                for (int frame = 0; (frame < frames || clock.ElapsedMilliseconds < 2L * frames) && !done(); frame++)
                {
                    FrameLoop.RunFrame();
                    Thread.Sleep(1);
                }
            }
            finally
            {
                polling = false;
            }
            Assert.True(done(), "not reached: " + what);
        }

        public static void Wait(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                FrameLoop.RunFrame();
                Thread.Sleep(1);
            }
        }

        // The button touched again and again, each touch held for about the milliseconds on the
        // clock (as many frames as last that long at the pace of those run so far), until done
        // holds or a minute passes: a walk or a climb goes by the clock's ticks, not by frames.
        public static void Hold(string name, Func<bool> done, int milliseconds = 50)
        {
            Stopwatch clock = Stopwatch.StartNew();
            long frames = 0;
            while (!done() && clock.Elapsed.TotalSeconds < 60)
            {
                int held = 0 == frames ? 5 : (int)Math.Max(1, milliseconds * frames / Math.Max(1, clock.ElapsedMilliseconds));
                Tap(name, held);
                frames += held + 2;
            }
        }

        // A touch held for the given frames more, as the player's "tap NAME N".
        public static void Tap(string name, int held = 0)
        {
            GameObject target = GameObject.Find(name);
            Assert.True(null != target, "no active object " + name + " to tap");
            Input.Tap(target, held);
            Wait(held + 2);
        }

        // A touch that takes the slider's thumb to the fraction of its bar and lets go, as the
        // player's "drag NAME FRACTION".
        public static void Drag(string name, float fraction)
        {
            GameObject target = GameObject.Find(name);
            UISlider[] sliders = null == target ? new UISlider[0] : target.GetComponents<UISlider>();
            Assert.True(sliders.Length > 0, "no active slider " + name + " to drag");
            Input.Tap(target, 1);
            Wait(1);
            sliders[0].OnDragThumb(fraction);
            Wait(1);
            sliders[0].OnReleaseThumb();
            Wait(1);
        }

        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Wait(2);
        }

        public static void Type(string text)
        {
            Assert.True(TouchScreenKeyboard.Type(text), "no keyboard is open");
        }
    }
}
