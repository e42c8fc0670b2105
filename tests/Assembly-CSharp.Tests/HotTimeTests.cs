using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class HotTimeTests
    {
        private static void Hold(string name, int frames)
        {
            Input.Tap(GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // The console's hot time command without its percent is refused with its usage and no hot
        // time shows; with it, the experience hot time starts: the main interface's hot time toggle
        // shows, its panel lists it with its bonus, and a snail killed gives half its experience more.
        [Fact]
        public void AnExperienceHotTimeShowsAndAddsToTheExperience()
        {
            Isolated.Run(typeof(HotTimeTests), nameof(ExperienceHotTime));
        }

        private static void ExperienceHotTime()
        {
            var shown = new List<string>();
            Application.logMessageReceived += (text, stack, type) => { lock (shown) shown.Add(text); };
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var panel = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.HotTimePanel;
                Play.OpenConsole();
                Play.Command("Event HotTime 4001");
                Play.Until(() => { lock (shown) return shown.Contains("Usage : Event HotTime <type> <percent>"); }, "the refusal on the console");
                Assert.False(panel.ToggleButton.gameObject.activeSelf);

                Play.Command("Event HotTime 4001 50");
                Play.Until(() => panel.ToggleButton.gameObject.activeSelf, "the hot time toggle");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("HotTimePanel/ToggleButton");
                Assert.True(panel.Panel.activeSelf);
                Assert.Equal("Experience hot time", panel.SlotList[0].Name.Label.text);
                Assert.Equal("Experience +50%", panel.SlotList[0].Description.Label.text);

                Play.Until(() => Play.ServerSaid("Hero1 meets 2 monsters and drops"), "the field's snails");
                Hold("RightButton", 2);
                Play.Wait(10);
                Hold("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("health 8/20"), "the first hit");
                Play.Wait(30);
                Hold("AttackButton", 1);
                Play.Until(() => 90 == Logic.Static.Entity.User.Property.Player.Experience, "the snail's experience with the bonus");
                Assert.True(Play.ServerSaid("Hero1 gains 90 experience"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A hot time of a type that the HotTimeUI sheet has no row for, running beside the
        // experience hot time, is left out of the panel: the toggle shows, the panel lists the
        // experience hot time alone, and once closed its new mark stays off.
        [Fact]
        public void AHotTimeWithoutItsUiRowIsLeftOutOfThePanel()
        {
            Isolated.Run(typeof(HotTimeTests), nameof(UnlistedHotTime));
        }

        private static void UnlistedHotTime()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var panel = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.HotTimePanel;
                Play.OpenConsole();
                Play.Command("Event HotTime 4002 30");
                Play.Until(() => 1 == Logic.Static.HotTime.ValueTree.Count, "the hot time without its row");
                Play.Command("Event HotTime 4001 50");
                Play.Until(() => panel.ToggleButton.gameObject.activeSelf, "the hot time toggle");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("HotTimePanel/ToggleButton");
                Assert.True(panel.Panel.activeSelf);
                Assert.Single(panel.List);
                Assert.Equal("Experience hot time", panel.SlotList[0].Name.Label.text);

                Play.Tap("HotTimePanel/ToggleButton");
                Play.Wait(10);
                Assert.False(panel.Panel.activeSelf);
                Assert.False(panel.NewMark.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
