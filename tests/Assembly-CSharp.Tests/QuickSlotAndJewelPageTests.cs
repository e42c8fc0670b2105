/*
 * Exercises the potion quick slot, jewel page tickets, buff cancel and return scrolls through the
 * game's interface, with one Isolated.Run body per test. Each body starts play, enters the field
 * as Hero1 and calls Play.Stop in a finally block. Most bodies give items with Inventory Item
 * console commands, use them from the bag's tabs, and wait on conditions over client state, shown
 * UI objects or the server's log lines. Results are checked on both sides: user state such as
 * quick slots, bag stacks, deck pages and buffs, and counts of request names in the server's
 * lines, which prove that a refusal sent nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuickSlotAndJewelPageTests
    {
        // A potion put on the main interface's HP quick slot from its list comes off it by the
        // list's clear button (opened by a long press of the filled slot): the server takes it off
        // its quick slots and the slot shows empty, so a tap no longer drinks; an empty slot's
        // list offers no clear button.
        [Fact]
        public void ThePotionQuickSlotsClearButtonEmptiesTheSlot()
        {
            Isolated.Run(typeof(QuickSlotAndJewelPageTests), nameof(ClearQuickSlot));
        }

        private static void ClearQuickSlot()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The slot control is kept so that its ActiveSet (filled) and InActiveSet (empty)
                // objects can be compared after each step.
                var slot = field.MainInterface.Control.ControlContainer.HPPotionSlot;
                Play.OpenConsole();
                // Five potions of 23110 give the HP slot's list an entry at index 0 to register.
                Play.Command("Inventory Item 23110 5");
                Play.CloseConsole();
                // Tapping the empty slot's InActiveButton opens the list. The wait is for the
                // list's first row to exist at its scene path.
                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list");
                Play.Tap("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0");
                // Registration is confirmed on both sides before the long press: key 0 is in the
                // user's quick slot tree and the slot shows its active set.
                Play.Until(() => Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && slot.ActiveSet.activeInHierarchy, "the potion on slot 0");

                // The long press is timed on the clock (650 ms), held here for a thousand frames.
                Play.Tap("HPPotionSlot/ActiveButton", 1000);
                Play.Until(() => null != GameObject.Find("InitSlotButton"), "the list's clear button");
                Play.Tap("InitSlotButton");
                Play.Until(() => null == field.ShortcutsRegistPopup, "the list closed");
                // The server reports 0 left on slots, since 23110 was the only registered item.
                Play.Until(() => Play.ServerSaid("Hero1 takes 23110 off quick slot 0, 0 left on slots"), "the server's clear");
                // Key 0 leaves the user's quick slot tree, and the slot flips from its active set
                // to its inactive set.
                Assert.False(Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0));
                Assert.True(slot.InActiveSet.activeInHierarchy);
                Assert.False(slot.ActiveSet.activeInHierarchy);

                // The list is reopened from the now empty slot to check that the clear button is
                // offered only for a filled slot.
                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list again");
                Assert.Null(GameObject.Find("InitSlotButton"));
                // Exactly one clear request went out and no potion use did, so neither the long
                // press nor any other tap on the slot drank the potion.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_ClearQuickSlot")));
                Assert.Equal(0, Play.ServerLines.Count(line => line.Contains("CQ_UsePotion")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A jewel page ticket's use button opens the page expansion popup (2 to 4 pages), whose
        // confirm spends it at the server for two more jewel deck pages; a second ticket would
        // pass the deck's maximum of 5, so its use button shows the game's message and the
        // server is asked nothing.
        [Fact]
        public void JewelPageTicketsAddPagesUpToTheDecksMaximum()
        {
            Isolated.Run(typeof(QuickSlotAndJewelPageTests), nameof(JewelPageTicket));
        }

        private static void JewelPageTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // A ticket adds 2 pages, so from 2 one ticket gives 4, and a second would give 6,
                // which is past the maximum of 5.
                Assert.Equal(2, Logic.Static.Entity.User.JewelDeck.TotalPage);
                Play.OpenConsole();
                // Two tickets are given so that one is still in the bag after the first is spent.
                Play.Command("Inventory Item 34700 2");
                Play.CloseConsole();
                Play.OpenBag();
                // The ticket sits on the Consume tab, and the bag stays open for the second use.
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_JewelPageTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("jewelpageexpand(Clone)/Btn_Confirm"), "the page expansion popup");
                // The popup's text shows the 2 to 4 step before anything is sent.
                Assert.Equal("The jewel deck grows from 2 to 4 pages.", field.JewelPageExpand.Control.PageDesc.text);
                Play.Tap("jewelpageexpand(Clone)/Btn_Confirm");
                // The wait needs both the new page count and the popup's release.
                Play.Until(() => 4 == Logic.Static.Entity.User.JewelDeck.TotalPage && null == field.JewelPageExpand, "the deck of 4 pages");
                // The server reports 1 left, which is the second ticket used below.
                Assert.True(Play.ServerSaid("Hero1 expands the jewel deck to 4 pages with ticket 34700, 1 left"));

                Play.TapBagItem("Icon_JewelPageTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Any MsgItem may hold the maximum's message, not only the first one.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "The jewel deck cannot have more pages."), "the maximum's message");
                // No popup opened, the deck stayed at 4 pages, and the server saw only the one
                // expansion request from the first ticket.
                Assert.Null(field.JewelPageExpand);
                Assert.Equal(4, Logic.Static.Entity.User.JewelDeck.TotalPage);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_JewelDeckExpansionPageCount")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // Two potion buffs on the player (the experience potion's, which its Buff row does not let
        // be cancelled, and the money potion's, which it does): the buff info popup's cancel on
        // the first sends nothing, on the second the server ends that buff, which leaves the
        // player.
        [Fact]
        public void TheBuffInfoPopupsCancelEndsACancellableBuff()
        {
            Isolated.Run(typeof(QuickSlotAndJewelPageTests), nameof(BuffCancel));
        }

        private static void BuffCancel()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // After two taps on RightButton, the wait runs until Property.Control.Enable is
                // false, which the test takes as the end of auto play, before any potion is used.
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                // The money potion's key is looked up once. Its arrival in the bag, from the
                // second of the two commands, is what the wait below checks.
                var money = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(34703);
                Play.OpenConsole();
                Play.Command("Inventory Item 33904 2");
                Play.Command("Inventory Item 34703 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.SortTree.ContainsKey(money), "the potions given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                // The same list object is read in every later wait and check, so its Count follows
                // each buff as it lands and leaves.
                var buffs = field.PC.BuffManager.BuffList;
                foreach (string icon in new[] { "Icon_ExpBuffPotion", "Icon_MoneyBuffPotion" })
                {
                    // The count is taken before each use, so each wait expects exactly one more
                    // buff: 0 to 1, then 1 to 2, as the later check of 2 shows.
                    int count = buffs.Count;
                    Play.TapBagItem(icon);
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => count + 1 == buffs.Count, "the buff of " + icon);
                }
                Play.Key(KeyCode.Escape);
                // The bag must be gone before the main interface's buff popup button is tapped.
                Play.Until(() => null == field.Bag, "the bag closed");

                Play.Tap("BuffInfoPopupMenu/Button");
                // FocusBuff must be set as well, since the next check reads its code.
                Play.Until(() => null != field.BuffInfoPopup && null != field.BuffInfoPopup.Control && null != field.BuffInfoPopup.FocusBuff, "the buff info popup");
                Assert.Equal("ExpPotionBuff", field.BuffInfoPopup.FocusBuff.LogicBuff.Flyweight.Code);
                Play.Tap("BtnCancel");
                // The wait is fixed because nothing is expected to change: the list still holds 2
                // buffs and no cancel request reached the server.
                Play.Wait(30);
                Assert.Equal(2, buffs.Count);
                Assert.False(Play.ServerLines.Exists(line => line.Contains("CQ_BuffCancel")));

                // Slot2 moves the popup's focus to the money potion's buff.
                Play.Tap("Slot2/Button");
                Assert.Equal("MoneyPotionBuff", field.BuffInfoPopup.FocusBuff.LogicBuff.Flyweight.Code);
                Play.Tap("BtnCancel");
                // The money buff leaves, the experience buff stays as the only entry, and the
                // server reports 1 potion buff left.
                Play.Until(() => 1 == buffs.Count, "the money buff gone");
                Assert.Equal("ExpPotionBuff", buffs[0].Flyweight.Code);
                Assert.True(Play.ServerSaid("(MoneyPotionBuff), 1 potion buff(s) left"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // In Field02 (reached by a warp scroll) a return scroll's use button takes the player
        // back to the start world Field01 for one scroll; one above the player's level tells the
        // level it needs and asks the server nothing.
        [Fact]
        public void AReturnScrollTakesThePlayerBackToTheStartWorld()
        {
            Isolated.Run(typeof(QuickSlotAndJewelPageTests), nameof(ReturnScroll));
        }

        private static void ReturnScroll()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                // The key of return scroll 34704 is kept to check its stack after the return.
                var scroll = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(34704);
                Play.OpenConsole();
                Play.Command("Inventory Item 33900 1");
                Play.Command("Inventory Item 34705 1");
                // Two return scrolls of 34704 are given, so one is spent and one is expected to be
                // left.
                Play.Command("Inventory Item 34704 2");
                Play.Until(() => Logic.Static.Entity.User.Bag.SortTree.ContainsKey(scroll), "the scrolls given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Icon_WarpScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Arrival means the world's code is Field02 and the user is synced again. The ?.
                // covers a world with no flyweight during the move.
                Play.Until(() => "Field02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field02");

                // The bag is opened again after the warp before the next scroll is used.
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Icon_HighReturnScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "You need level 30 to use this scroll."), "the level message");
                // The level 30 message appeared and no return request was logged, so the refusal
                // happened on the client.
                Assert.False(Play.ServerLines.Exists(line => line.Contains("CQ_UseReturn")));

                Play.TapBagItem("Icon_ReturnScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => "Field01" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field01");
                Assert.True(Play.ServerSaid("CQ_UseReturn: Hero1 returns by 34704 to place 22101 of Field01, 1 left"));
                // One scroll is spent, so 2 - 1 = 1 is left in the bag, matching the server's
                // line.
                Assert.Equal(1, Logic.Static.Entity.User.Bag.SortTree[scroll].StackCount);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The pages a ticket added take jewels at the server: after the ticket, the jewel tab's
        // right arrow reaches page 2 (one of the new ones), and a jewel attached there stays in
        // its slot.
        [Fact]
        public void AJewelGoesOnAPageTheTicketAdded()
        {
            Isolated.Run(typeof(QuickSlotAndJewelPageTests), nameof(JewelOnAddedPage));
        }

        private static void JewelOnAddedPage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 34700 1");
                Play.Command("Inventory Item 27402 1");
                // The wait is for jewel 27402 to be in the bag's ItemTree, after the ticket and
                // the jewel have both been given.
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27402 == item.Base.Flyweight.Index), "the jewel given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_JewelPageTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("jewelpageexpand(Clone)/Btn_Confirm"), "the page expansion popup");
                Play.Tap("jewelpageexpand(Clone)/Btn_Confirm");
                // The deck must be at 4 pages before the jewel tab is opened, so that the right
                // arrows can reach an added page.
                Play.Until(() => 4 == Logic.Static.Entity.User.JewelDeck.TotalPage, "the deck of 4 pages");

                Play.Tap("suit(Clone)/suit/Tab/JewelTab");
                Play.Tap("suit(Clone)/suit/JewelGroup/MovePage_Right");
                Play.Tap("suit(Clone)/suit/JewelGroup/MovePage_Right");
                // Two right arrows bring FocusPage to 2, which is checked before any jewel is
                // attached.
                Assert.Equal(2, field.Suit.Control.suit.JewelGroup.FocusPage);
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                // The jewel is found on the Etc tab and attached through the item popup's attach
                // button.
                Play.TapBagItem("Item_RedJewel");
                Play.Tap("Popup_Base/ButtonSet/BtnJewelAttach");
                Play.Until(() => null != field.JewelAttach && null != field.JewelAttach.Control, "the jewel attach");
                // The interface's Slot1 is the slot that the deck and the server address as index
                // 0 of page 2.
                Play.Tap("JewelInfo/Slot1/btn_Off");
                // Slot 0 of page 2 in the user's jewel deck stays null until the jewel is there.
                Play.Until(() => null != Logic.Static.Entity.User.JewelDeck.GetSlot(2, 0).item, "the jewel on page 2");
                Assert.True(Play.ServerSaid("Hero1 puts jewel 27402 in slot 0 of jewel page 2"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The bag potion popup's register button opens the quick slot popup: its unregist in edit
        // mode takes the registered potion off at the server and empties the main interface's
        // slot; on the empty slot a second unregist is refused by the server.
        [Fact]
        public void TheBagsQuickSlotPopupUnregistersThePotion()
        {
            Isolated.Run(typeof(QuickSlotAndJewelPageTests), nameof(UnregistQuickSlot));
        }

        private static void UnregistQuickSlot()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var slot = field.MainInterface.Control.ControlContainer.HPPotionSlot;
                // Unlike the clear test, no console command gives a potion here, yet the list is
                // expected to have an entry at index 0.
                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list");
                Play.Tap("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0");
                Play.Until(() => Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && slot.ActiveSet.activeInHierarchy, "the potion on slot 0");

                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Item_RedPotion");
                // The bag popup's register button opens the quick slot popup rather than
                // registering the potion directly.
                Play.Tap("Popup_Base/ButtonSet/BtnRegist");
                Play.Until(() => null != field.ItemQuickSlotRegistPopup && null != field.ItemQuickSlotRegistPopup.Control, "the quick slot popup");
                // Edit mode is turned on before Slot1's unregist button is tapped.
                Play.Tap("BtnEdit");
                Play.Tap("Slot1/BtnUnregist");
                // The server clears slot 0 with nothing left on slots, and the main interface's
                // slot shows its inactive set.
                Play.Until(() => Play.ServerSaid("Hero1 takes 23110 off quick slot 0, 0 left on slots"), "the server's clear");
                Assert.True(slot.InActiveSet.activeInHierarchy);
                Assert.False(slot.ActiveSet.activeInHierarchy);

                // The same button on the now empty slot is still sent to the server, which refuses
                // it because slot 0 has no item.
                Play.Tap("Slot1/BtnUnregist");
                Play.Until(() => Play.ServerSaid("CQ_ClearQuickSlot: refused, no item on quick slot 0"), "the refused clear");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
