using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PyramidPacketsTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static void OpenEntry()
        {
            Play.EnterField("Hero1");
            Play.Tap("RightButton", 2);
            Play.Wait(20);
            Play.OpenQuickContents();
            Play.Tap("NetPyramidSlot/Button");
            Play.Until(() => null != Field().NetPyramid && null != Field().NetPyramid.Control, "the pyramid's entry screen");
        }

        private static void Attack(string says)
        {
            Play.Tap("AttackButton", 1);
            Play.Until(() => Play.ServerSaid(says), says);
            Play.Wait(20);
        }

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

        // The entry screen's quick enter refuses a mode above the player's level and opens a public
        // wait room of its own mode, hunting automatically; its master's auto hunt button switches
        // that off and on again.
        [Fact]
        public void QuickEnterRoomSwitchesAutoHunt()
        {
            Isolated.Run(typeof(PyramidPacketsTests), nameof(QuickEnter));
        }

        private static void QuickEnter()
        {
            Play.Start(true);
            try
            {
                OpenEntry();
                Play.Tap("netpyramid(Clone)/RightButton");
                Play.Tap("netpyramid(Clone)/QuickJoinButton");
                Play.Until(() => Play.ServerSaid("QA_NetPyramidQuickEnter: refused, Hero1 at level 1 is not of net pyramid 28910 mode 1's levels 20~30"), "the refusal");
                Play.Tap("netpyramid(Clone)/LeftButton");
                Play.Tap("netpyramid(Clone)/QuickJoinButton");
                Play.Until(() => null != GameObject.Find("netpyramidwaitroom(Clone)/PublicRoom/BtnMasterAutoHunt"), "the public wait room");
                Assert.False(Field().NetPyramidWaitRoom.IsPrivateRoom);
                Assert.True(Field().NetPyramidWaitRoom.AutoHunt);

                Play.Tap("netpyramidwaitroom(Clone)/PublicRoom/BtnMasterAutoHunt");
                Play.Until(() => Play.ServerSaid("Hero1 switches its NetPyramid wait room's auto hunt off") && false == Field().NetPyramidWaitRoom.AutoHunt, "auto hunt off");
                Play.Tap("netpyramidwaitroom(Clone)/PublicRoom/BtnMasterAutoHunt");
                Play.Until(() => Play.ServerSaid("auto hunt on") && Field().NetPyramidWaitRoom.AutoHunt, "auto hunt on");
            }
            finally
            {
                Play.Stop();
            }
        }

        // In the run the panel's first eye item slot is refused without the points, bought once the
        // first snail's points pay it (the panel's points back to 0, its cool time kept), and the
        // second snail's strike that fells the player costs one of the mode's three lives.
        [Fact]
        public void RunBuysEyeItemAndLosesLife()
        {
            Isolated.Run(typeof(PyramidPacketsTests), nameof(Run));
        }

        private static void Run()
        {
            Play.Start(true);
            try
            {
                OpenEntry();
                Play.Tap("netpyramid(Clone)/CreateButton");
                Play.Until(() => null != GameObject.Find("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart"), "the wait room");
                Play.Tap("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart");
                Play.Until(() => null != GameObject.Find("EyeSlot1/Button") && Play.ServerSaid("Hero1 is in net pyramid 28910 mode 0"), "the pyramid's panel");

                Play.Tap("EyeSlot1/Button");
                Play.Until(() => Play.ServerSaid("QA_UseEyeItem: refused, Hero1 has 0 points, eye item 38010 costs 10"), "the eye item refused");
                WalkTo(200);
                Attack("Hero1 health 50");
                Attack("net pyramid: Hero1 has 1 of 2 monsters down, 10 points");
                Play.Tap("EyeSlot1/Button");
                var panel = Field().MainInterface.Control.NetPyramidPanel;
                var pyramid = Logic.Static.Entity.User.ThemaDungeon.NetPyramid;
                Play.Until(() => Play.ServerSaid("Hero1 uses eye item 38010 for 10 points, 0 left") && "0" == panel.Point.Label.text
                    && pyramid.EyeItemTree.ContainsKey(38010), "the eye item used");

                WalkTo(250);
                Attack("Hero1 dies");
                Play.Until(() => Play.ServerSaid("net pyramid: Hero1 falls, 2 lives left") && "2" == panel.Life.Label.text, "a life lost");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
