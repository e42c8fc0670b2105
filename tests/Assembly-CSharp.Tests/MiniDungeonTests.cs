using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MiniDungeonTests
    {
        private static string WorldCode()
        {
            return Logic.Static.Entity.User.Property.World.Flyweight.Code;
        }

        // The main interface's mini dungeon menu opens the entry popup; a play time and the enter
        // button's confirm spend its tickets and move the player into the dungeon's world, whose
        // screen opens; the exit popup's confirm gives up and returns to Field01. With the day's
        // ticket spent, a second entry is kept back.
        [Fact]
        public void EnterSpendsTicketAndExitReturns()
        {
            Isolated.Run(typeof(MiniDungeonTests), nameof(EnterAndExit));
        }

        private static void EnterAndExit()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup?.Control, "the entry popup");
                Assert.Equal(1, Logic.Static.Entity.User.Property.MiniDungeon.RemainTicket);
                Play.Tap("PlayTime1");
                Play.Tap("BtnEnter");
                Play.Tap("BtnConfirm");
                Play.Until(() => "MiniDungeon01" == WorldCode() && null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeon?.Control, "the dungeon's world and screen");
                Assert.True(Play.ServerSaid("QA_Enter: Hero1 enters the mini dungeon for 10 min, 0 ticket(s) left"));
                Assert.Equal(600, Logic.Static.Entity.User.Property.MiniDungeon.RemainSec);

                Play.Tap("MiniDungeonExitButton");
                Play.Wait(30);
                Play.Tap("BtnExit");
                Play.Tap("BtnExitPopupConfirm");
                Play.Until(() => "Field01" == WorldCode(), "back in Field01");
                Assert.Null(NGameObject.NObject.Static.Instance.Field.NewMiniDungeon);
                Play.Wait(60);

                Play.Tap("MiniDungeonMenu/Button");
                Play.Wait(30);
                Play.Tap("BtnEnter");
                Play.Wait(30);
                Assert.Equal(0, Logic.Static.Entity.User.Property.MiniDungeon.RemainTicket);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_Enter")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // In the dungeon the buff shop sells the chosen booster for the account's cristals (300:
        // the first booster's 100) and the dungeon's panel shows it; the booster dearer than the
        // cristals left cannot be chosen, so nothing more is bought.
        [Fact]
        public void BuffShopSellsBoosterForCristals()
        {
            Isolated.Run(typeof(MiniDungeonTests), nameof(BuyBuff));
        }

        private static void BuyBuff()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup?.Control, "the entry popup");
                Play.Tap("PlayTime1");
                Play.Tap("BtnEnter");
                Play.Tap("BtnConfirm");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeon?.Control, "the dungeon's screen");

                Play.Tap("MiniDungeonInGameBuyBuff/BuyButton");
                Play.Wait(30);
                Play.Tap("Buff1");
                Play.Tap("minidungeoningamebuybuffpopup(Clone)/BtnConfirm");
                Play.Tap("BuyBuffConfirmPopup/BtnConfirm");
                Play.Until(() => 1 == Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Count, "the booster bought");
                Assert.True(Play.ServerSaid("QA_InGameBuyBuff: Hero1 buys booster(s) 1 for 100 cristals, cristals 200"));
                Assert.Equal(200, Logic.Static.Entity.Account.Cash);

                // The toggle shows and hides the booster list.
                var buyBuff = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MiniDungeonInGameBuyBuff;
                bool listShown = buyBuff.ListSet.activeInHierarchy;
                Play.Tap("MiniDungeonInGameBuyBuff/ToggleButton");
                Assert.NotEqual(listShown, buyBuff.ListSet.activeInHierarchy);

                Play.Tap("MiniDungeonInGameBuyBuff/BuyButton");
                Play.Wait(30);
                Play.Tap("Buff2");
                Play.Tap("minidungeoningamebuybuffpopup(Clone)/BtnConfirm");
                Play.Wait(30);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_InGameBuyBuff")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
