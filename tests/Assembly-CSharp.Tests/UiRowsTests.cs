/*
 * Drives the whole game client through Play against a scripted server, checking that several
 * popups open from their Client.UI rows and do their work: the road map's auto move notice, the
 * chat macro popup, the old settings window with its coupon, the damage effect popup and the
 * shop's sell calculator. Each public fact hands a private static method to Isolated.Run by name.
 * Each method pairs Play.Start with Play.Stop in finally, so the client is shut down even when a
 * wait or assert throws. Progress is gated mostly by Play.Until conditions on the Field's popup
 * objects or on server log lines, with short Play.Wait pauses between taps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UiRowsTests
    {
        // The road map's auto move (its popup's AutoMoveSet) asks the server for the way to Field02;
        // its answer opens the auto move notice from its Client.UI row (AutoMovePopup), and the
        // arrival closes it.
        [Fact]
        public void TheMapsAutoMoveOpensItsNoticeFromItsRowAndTheArrivalClosesIt()
        {
            // nameof keeps the string passed to Isolated.Run matched to the method's name if the
            // method is renamed.
            Isolated.Run(typeof(UiRowsTests), nameof(AutoMoveNotice));
        }

        private static void AutoMoveNotice()
        {
            var shown = new List<string>();
            // Every log message is collected so the end can check that the AutoMovePopup row
            // lookup never logged its missing-row error; the list is locked both here and where it
            // is read.
            Application.logMessageReceived += (text, stack, type) => { lock (shown) shown.Add(text); };
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // Captured once after entering; the road map and move popup checks below read
                // their objects through this Field.
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play"), "the auto play taken again");
                Play.Tap("RightButton", 2);
                // The control flag being off marks the end of auto play, which the test waits for
                // before opening the map.
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.Tap("MapButton");
                // Two points in the tree means both worlds are listed, so Field02's button exists
                // to be tapped below.
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map open");
                foreach (var point in field.FieldMap.PointTree)
                {
                    // Only the point whose key code is Field02 is tapped, which picks the target
                    // of the auto move.
                    if ("Field02" == point.Key.Code)
                        Input.Tap(point.Value.PointObject.Button.gameObject);
                }
                Play.Wait(10);
                Play.Tap("AutoMoveButton");
                Play.Until(() => null != field.MapSetPopup && null != field.MapSetPopup.Control, "the move popup");
                Play.Tap("AutoMoveSet/MoveButton");
                Play.Until(() => Play.ServerSaid("CQ_NavigateWorldGroup: Hero1 is taken by 1 warp(s) from world 1 to world 2"), "the way asked");
                // These waits read Static.Instance.Field again with null-conditional access, so
                // they keep polling instead of throwing while the field, its world or the
                // flyweight is not yet set during the move.
                Play.Until(() => "Field02" == NGameObject.NObject.Static.Instance.Field?.World?.Flyweight?.Code, "the second world open");
                Play.Until(() => null == NGameObject.NObject.Static.Instance.Field.AutoMovePopup, "the notice closed at the arrival");
                lock (shown) Assert.DoesNotContain("AutoMovePopup is not exist Table UI flyweight.", shown);
            }
            finally
            {
                Play.Stop();
            }
        }
    

        // The main interface chat panel's macro button opens the macro popup from its Client.UI row
        // (ChatMacroPopup), showing the lines of the chat window's macro bar.
        [Fact]
        public void TheChatPanelsMacroButtonShowsTheMacroLines()
        {
            Isolated.Run(typeof(UiRowsTests), nameof(MacroPopup));
        }

        private static void MacroPopup()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("ChatButton");
                Play.Tap("BtnMacro");
                Play.Tap("Macro1/ButtonIndex");
                Play.Type("good game all");
                Play.Tap("Macro2/ButtonIndex");
                Play.Type("see you");
                // Escape leaves the macro editing before the chat panel's macro button is tapped;
                // the asserts then compare the popup's labels with the exact strings typed.
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("OneLine/MacroButton");
                Play.Until(() => null != field.ChatMacroPopup && null != field.ChatMacroPopup.Control, "the macro popup");
                Assert.Equal("good game all", field.ChatMacroPopup.Control.Macro1.Label.text);
                Assert.Equal("see you", field.ChatMacroPopup.Control.Macro2.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The old option's setup button opens the settings window from its Client.UI row (Setup), its
        // push tab on "on"; its coupon button opens the coupon popup, whose known serial the server
        // takes, and its close button closes it.
        [Fact]
        public void TheOldOptionsSetupWindowTakesACouponAndCloses()
        {
            Isolated.Run(typeof(UiRowsTests), nameof(SetupWindow));
        }

        private static void SetupWindow()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Tap("SetupButton");
                Play.Until(() => null != field.Setup && null != field.Setup.Control, "the settings window");
                Assert.Equal(0, field.Setup.Control.PushTab.SelectIndex);
                Play.Tap("CouponButton");
                Play.Wait(30);
                Play.Tap("InputButton");
                Play.Type("WELCOME2024");
                Play.Tap("SubmitButton");
                // The wait needs the server's exact log line, which names the user, the serial and
                // the reward, so a different serial or reward fails it.
                Play.Until(() => Play.ServerSaid("QA_Coupon: Hero1 used coupon WELCOME2024: money 2000, item 23111 x5"), "the coupon taken");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                // The close button is named through the settings window's clone so its own
                // CloseButton is tapped; the wait then needs the Field's Setup reference cleared.
                Play.Tap("setup(Clone)/CloseButton");
                Play.Until(() => null == field.Setup, "the settings window closed");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The option window's damage effect button opens the damage effect popup from its Client.UI
        // row (DamageEffectPopup); its OK keeps the pick (the service default) in the option file.
        [Fact]
        public void TheDamageEffectPopupKeepsThePickOnOk()
        {
            Isolated.Run(typeof(UiRowsTests), nameof(DamageEffect));
        }

        private static void DamageEffect()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("OptionMenu/Button");
                Play.Wait(30);
                Play.Tap("SettingTab");
                Play.Wait(10);
                Play.Tap("DamageEffectBtn");
                Play.Until(() => null != field.DamageEffectPopup && null != field.DamageEffectPopup.Control, "the damage effect popup");
                // OK is tapped without changing the pick, so the stored cell checked below must
                // hold the value the popup opened with.
                Play.Tap("BtnOk");
                Play.Until(() => null == field.DamageEffectPopup, "the popup closed");
                // The result is read back from the option file's Root table through the file
                // cache, not from the popup, which is already closed.
                var table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
                Assert.Equal("0", NBase.NFileCache.NFunction.Config.GetCell(table, "DamageEffectFont"));
            }
            finally
            {
                Play.Stop();
            }
        }
    

        // On the item shop's sell tab a stack of potions opens the quantity calculator from its
        // Client.UI row (ItemShopCalc), at the whole stack; a typed 2 is picked and sold.
        [Fact]
        public void TheSellTabsCalculatorPicksTheTypedCountOfAStack()
        {
            Isolated.Run(typeof(UiRowsTests), nameof(SellCalculator));
        }

        private static void SellCalculator()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // The server answers with the stack's total, 15, after 5 more are given; that
                // total is what the calculator must open with.
                Play.Command("Inventory Item 23110 5");
                Play.Until(() => Play.ServerSaid("Item : 23110 x15"), "the potions given");
                Play.CloseConsole();
                Play.Tap("EtcShopMenu/Button");
                Play.Until(() => null != field.Shop && null != field.Bag && null != field.Bag.Control, "the item shop and its bag");
                Play.Tap("shop(Clone)/ItemShop/Tab/Sell");
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // The first consume item is tapped while the shop shows its sell tab, and the next
                // wait needs the calculator to appear for it.
                Play.Tap("item index:0");
                Play.Until(() => null != field.ItemShopCalc && null != field.ItemShopCalc.Control, "the calculator");
                Assert.Equal("15", field.ItemShopCalc.Control.Text_StackCount.Label.text);
                // Delete comes before the digit 2; confirming must close the calculator and leave
                // exactly one entry in the sell page's selection list.
                Play.Tap("Btn_Del");
                Play.Tap("Number2");
                Play.Tap("Btn_Confirm");
                Play.Until(() => null == field.ItemShopCalc && 1 == field.Shop.ItemShop.PageSell.SelectList.Count, "the two picked");
                Play.Tap("shop(Clone)/ItemShop/PageSell/Btn_Sell");
                Play.Until(() => null != GameObject.Find("selliteminfo(Clone)/Btn_Confirm"), "the sell popup");
                Play.Tap("selliteminfo(Clone)/Btn_Confirm");
                // The server line ties the sale to that selection: one item entry sold for 10,
                // leaving money 1010.
                Play.Until(() => Play.ServerSaid("CQ_SellItems: Hero1 sold 1 items for 10, money 1010"), "the two sold");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
