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
                Play.Tap("OptionMenu/Button");
                Play.Wait(30);
                Play.Tap("BtnOldOption");
                Play.Wait(30);
                Play.Tap("commandInputButton");
                Play.Type("Inventory Money 2000");
                Play.Until(() => 3000 == Logic.Static.Entity.User.Bag.Money, "the money given");
                Play.Tap("commandInputButton");
                Play.Type("Inventory Level 5");
                Play.Until(() => 5 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "the level given");
                Play.Until(() => { lock (shown) return shown.Contains("Level : 5"); }, "the answer on the console");

                Play.Tap("commandInputButton");
                Play.Type("Inventory Money");
                Play.Until(() => { lock (shown) return shown.Contains("Usage : Inventory Money <amount>"); }, "the refusal on the console");
                Assert.Equal(3000, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
