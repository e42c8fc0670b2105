using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DevelopTests
    {
        // The old option's command input takes a typed command to the server, whose answer shows on
        // the developer console and is applied (money, level); a command missing its argument is
        // refused with its usage, and the money stays.
        [Fact]
        public void ConsoleCommandsGoToTheServerAndAreAnswered()
        {
            Isolated.Run(typeof(DevelopTests), nameof(ConsoleCommands));
        }

        private static void ConsoleCommands()
        {
            var shown = new List<string>();
            Application.logMessageReceived += (text, stack, type) => { lock (shown) shown.Add(text); };
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Command("Inventory Money 2000");
                Play.Until(() => 3000 == Logic.Static.Entity.User.Bag.Money, "the money given");
                Play.Command("Inventory Level 5");
                Play.Until(() => 5 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "the level given");
                Play.Until(() => { lock (shown) return shown.Contains("Level : 5"); }, "the answer on the console");

                Play.Command("Inventory Money");
                Play.Until(() => { lock (shown) return shown.Contains("Usage : Inventory Money <amount>"); }, "the refusal on the console");
                Assert.Equal(3000, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The easy dev command panel lists the server's cheat commands; the number typed on its pad
        // goes with the row tapped, and a row tapped with no number is refused with its usage.
        [Fact]
        public void EasyDevCommandsTakeTheNumberOfThePad()
        {
            Isolated.Run(typeof(DevelopTests), nameof(EasyDevCommands));
        }

        private static void EasyDevCommands()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Tap("EasyDevCommandButton");
                Play.Until(() => null != GameObject.Find("EasyDevCommandSet/Key5/Button"), "the cheat list");
                Play.Tap("Key5/Button");
                Play.Tap("Key0/Button");
                Play.Tap("CommandList/ScrollView/Item(Clone)/Button");
                Play.Until(() => 1050 == Logic.Static.Entity.User.Bag.Money, "the money given");

                Play.Tap("CommandList/ScrollView/Item(Clone)/Button");
                Play.Until(() => Play.ServerSaid("\"Inventory Money\": Usage : Inventory Money <amount>"), "the refusal");
                Assert.Equal(1050, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The dev command panel's menus list the server's command words step by step; the send
        // button sends the words chosen: a command without its number is refused, the cheat help
        // opens the easy dev command list.
        [Fact]
        public void DevCommandMenusSendTheWordsChosen()
        {
            Isolated.Run(typeof(DevelopTests), nameof(DevCommandMenus));
        }

        private static void Choose(int menu, string word)
        {
            var menus = NGameObject.NObject.Static.Instance.Field.Option.Control.DevCommandMenu;
            Play.Until(() => menus[menu].CommandList.Contains(word), "the menu's " + word);
            Play.Tap("Menu" + menu + "/button");
            var row = menus[menu].scroll.ListItem[menus[menu].CommandList.IndexOf(word)].Item;
            Input.Tap(((NGameObject.NControl.NOption.DevCommandItem)row).button.gameObject);
            Play.Wait(2);
        }

        private static void DevCommandMenus()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Tap("SelectDevCommandButton");
                Choose(0, "Inventory");
                Choose(1, "Money");
                Play.Tap("DevCommandSendButton");
                Play.Until(() => Play.ServerSaid("\"Inventory Money\": Usage : Inventory Money <amount>"), "the refusal");

                Choose(0, "Help");
                Choose(1, "Cheat");
                Play.Tap("DevCommandSendButton");
                Play.Until(() => null != GameObject.Find("CommandList/ScrollView/Item(Clone)/Button"), "the cheat list");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A command beginning with "local" runs on the client when sent: it is applied and its
        // notice shows in the system messages; one missing its argument changes nothing.
        [Fact]
        public void LocalCommandsRunOnTheClient()
        {
            Isolated.Run(typeof(DevelopTests), nameof(LocalCommands));
        }

        private static string[] Notices()
        {
            return System.Array.ConvertAll(NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>(), item => item._text.Label.text);
        }

        private static void LocalCommands()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Command("local vsync 2");
                Play.Tap("commandSendButton");
                Play.Until(() => System.Array.IndexOf(Notices(), "QualitySettings.vSyncCount : 2") >= 0, "the notice");
                Assert.Equal(2, QualitySettings.vSyncCount);

                Play.Command("local vsync");
                Play.Tap("commandSendButton");
                Play.Wait(10);
                Assert.Equal(2, QualitySettings.vSyncCount);
                Assert.Single(Notices(), text => text.StartsWith("QualitySettings"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The old option's buttons send their commands: money and cash are added, the level goes up
        // one; at the last level of the level table the level up asks for the same level again.
        [Fact]
        public void OldOptionButtonsAddMoneyCashAndALevel()
        {
            Isolated.Run(typeof(DevelopTests), nameof(OldOptionButtons));
        }

        private static void OldOptionButtons()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Tap("addMoney");
                Play.Tap("addCash");
                Play.Tap("LevelupButton");
                Play.Until(() => 6000 == Logic.Static.Entity.User.Bag.Money && 5300 == Logic.Static.Entity.Account.Cash
                    && 2 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "money, cash and level given");

                Play.Command("Inventory Level 10");
                Play.Until(() => 10 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "the last level");
                Play.Tap("LevelupButton");
                Play.Until(() => 2 == Play.ServerLines.FindAll(line => line.Contains("\"Inventory Level 10\": Level : 10")).Count, "the same level asked again");
                Assert.Equal(10, Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
