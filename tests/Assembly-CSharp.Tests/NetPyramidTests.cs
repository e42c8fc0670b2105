using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NetPyramidTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static void Attack(string says)
        {
            Play.Tap("AttackButton", 1);
            Play.Until(() => Play.ServerSaid(says), says);
            Play.Wait(20);
        }

        // Walks right until the server stand-in sees the player stand at x or beyond.
        private static void WalkTo(int x)
        {
            System.Func<bool> there = () =>
            {
                string line = Play.ServerLines.FindLast(text => text.Contains("CN_Stand: Hero1 stands at "));
                return null != line && x <= int.Parse(line.Split("stands at ")[1].Split(',')[0]);
            };
            // The walk's pace is the clock's, so the button is held by the clock.
            Play.Hold("RightButton", there);
            Play.Until(there, "the player at " + x);
        }

        // The quick contents' net pyramid opens its entry screen; a mode above the player's level is
        // refused, the player's own mode creates the wait room, whose start takes it into the
        // pyramid's world; each snail killed scores, the last one clears the wave with the reward
        // item, and the result's return brings it back to the field.
        [Fact]
        public void PyramidIsClearedForPoints()
        {
            Isolated.Run(typeof(NetPyramidTests), nameof(Pyramid));
        }

        private static void Pyramid()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenQuickContents();
                Play.Tap("NetPyramidSlot/Button");
                Play.Until(() => null != Field().NetPyramid && null != Field().NetPyramid.Control, "the pyramid's entry screen");

                Play.Tap("netpyramid(Clone)/RightButton");
                Play.Tap("netpyramid(Clone)/CreateButton");
                Play.Until(() => Play.ServerSaid("refused, Hero1 at level 1 is not of net pyramid 28910 mode 1's levels 20~30"), "the refusal");
                Play.Tap("netpyramid(Clone)/LeftButton");
                Play.Tap("netpyramid(Clone)/CreateButton");
                Play.Until(() => null != GameObject.Find("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart"), "the wait room");
                Play.Tap("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart");
                Play.Until(() => "NetPyramid01" == Field().World.Flyweight?.Code && Play.ServerSaid("Hero1 is in net pyramid 28910 mode 0"), "the pyramid's world");

                WalkTo(200);
                Attack("Hero1 health 50");
                Attack("net pyramid: Hero1 has 1 of 2 monsters down, 10 points");
                WalkTo(250);
                Attack("Hero1 dies");
                Play.Until(() => null != GameObject.Find("ReviveButton"), "the revive");
                Play.Tap("ReviveButton");
                Play.Until(() => Play.ServerSaid("CQ_ReviveReturn"), "the revival");
                WalkTo(330);
                Attack("Hero1 has 2 of 2 monsters down, 20 points; Hero1 clears the wave with 20 points, reward 23120 x1");

                Play.Until(() => null != Field().NetPyramidResultPopup && null != Field().NetPyramidResultPopup.Control, "the result");
                var result = Field().NetPyramidResultPopup.Control;
                Assert.True(result.ResultClearTitle.activeSelf);
                Assert.Equal("20", result.TextPoint.Label.text);
                Play.Tap("netpyramidresultpopup(Clone)/BtnReturn");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().NetPyramidResultPopup, "the field again");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
