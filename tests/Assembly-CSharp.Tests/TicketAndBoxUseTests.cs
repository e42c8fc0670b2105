/*
 * Exercises the bag's consume items, one isolated session per test. Each test grants items by
 * console command, opens the bag's consume tab, uses an item through its popup, and waits on the
 * bag, storage, account or level state before it matches the server's log line. Each then makes
 * one more use that the client or the server turns down. It counts that request's server lines, so
 * a refused use that still reached the server fails the count. Every test opens its session with
 * Start and closes it with Stop in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TicketAndBoxUseTests
    {
        // A bag ticket's use button opens the bag's expansion popup in ticket mode, whose confirm
        // spends one ticket for the bag table's next row (24 slots 32, then 40); at the last row
        // the use button shows the game's message and asks the server nothing.
        [Fact]
        public void BagTicketsExpandTheBagUpToItsLastRow()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(BagTicket));
        }

        private static void BagTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Three tickets are granted: one for each of the two rows, and one that remains
                // for the last use, which must be refused.
                Play.Command("Inventory Item 34300 3");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // Each pass expects the next row's size. The tickets left in the server line are 2
                // after 32 slots and 1 after 40, because each expansion spends one.
                foreach (int size in new[] { 32, 40 })
                {
                    Play.TapBagItem("Icon_AddBagSlot_Coupon");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => null != GameObject.Find("bagexpandpopup(Clone)/ConfirmButton"), "the expansion popup");
                    Play.Tap("bagexpandpopup(Clone)/ConfirmButton");
                    // The wait needs both the new size and the popup closed, so the next pass
                    // starts again from the bag.
                    Play.Until(() => size == Logic.Static.Entity.User.Bag.Size && null == field.BagExpandPopup, "the bag of " + size + " slots");
                    Assert.True(Play.ServerSaid("Hero1 expands the bag to " + size + " slots with ticket 34300, " + (40 == size ? 1 : 2) + " left"));
                }

                // A further use at 40 slots: the client shows the limit message, and the expansion
                // popup never opens.
                Play.TapBagItem("Icon_AddBagSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "The bag cannot grow any more."), "the limit message");
                Assert.Null(field.BagExpandPopup);
                // Two request lines, one per expansion, show that the refused use sent nothing.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_UseExpandBagTicket")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A storage ticket's use button reads the storage and opens its expansion in ticket mode,
        // whose confirm spends one ticket for the storage table's next row (20 slots 24); the row
        // after it needs level 10, so there the confirm shows the game's message and sends nothing.
        [Fact]
        public void StorageTicketsExpandTheStorageAtTheRowsLevel()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(StorageTicket));
        }

        private static void StorageTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Two tickets are granted: one is spent here, and the second stays for the try
                // refused for level.
                Play.Command("Inventory Item 34301 2");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_AddStorageSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("StorageExpansion/ConfirmButton"), "the storage expansion");
                Play.Tap("StorageExpansion/ConfirmButton");
                // The test detects the next row by the storage's row index changing, not by
                // reading a slot count.
                Play.Until(() => 27302 == Logic.Static.Entity.User.Storage.Flyweight.Index.Value, "the storage's next row");
                Assert.True(Play.ServerSaid("Hero1 expands the storage to 24 slots with ticket 34301, 1 left"));

                // The ticket's use left the storage popup open. Escape is pressed until the popup
                // is null, so the next bag taps start with it gone.
                while (null != field.StoragePopup)
                {
                    Play.Key(KeyCode.Escape);
                    Play.Wait(10);
                }
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_AddStorageSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("StorageExpansion/ConfirmButton"), "the storage expansion again");
                Play.Tap("StorageExpansion/ConfirmButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Your level is too low."), "the level message");
                // One request line, from the first expansion, shows that the level-refused confirm
                // sent nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseExpandStorageTicket")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A money pouch's use button opens it: the server draws one of its row's sets (100 or
        // 500) into the bag's money, one pouch each; with money that no set fits under the bag's
        // limit the pouch stays and the game's message shows.
        [Fact]
        public void MoneyPouchesGiveMoneyUnderTheBagsLimit()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(MoneyPouch));
        }

        private static void MoneyPouch()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The pouch's flyweight is looked up once. The bag's SortTree is indexed by it to
                // read the pouch stack.
                var pouch = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(34302);
                Play.OpenConsole();
                Play.Command("Inventory Item 34302 3");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // Each pass opens one of the three pouches, so the stack falls to 2 and then to 1.
                foreach (int left in new[] { 2, 1 })
                {
                    // The money from before the use is kept so the gain can be checked as 100 or
                    // 500, whichever set the server drew.
                    long money = Logic.Static.Entity.User.Bag.Money;
                    Play.TapBagItem("Icon_MoneyPouch");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => left == Logic.Static.Entity.User.Bag.SortTree[pouch].StackCount, "a pouch opened");
                    Play.Until(() => Logic.Static.Entity.User.Bag.Money - money == 100 || Logic.Static.Entity.User.Bag.Money - money == 500, "the pouch's money");
                    // The expected line is built from the gain and the new total, both read after
                    // the wait. For example, 0 before and a gain of 500 gives money 500, money
                    // 500.
                    Assert.True(Play.ServerSaid("Hero1 opens 34302: money " + (Logic.Static.Entity.User.Bag.Money - money) + ", money " + Logic.Static.Entity.User.Bag.Money));
                }

                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.Bag, "the bag closed");
                Play.OpenConsole();
                // Gives exactly the difference up to 99999950. For example, a bag holding 600 gets
                // 99999350. At that amount even the 100 set would pass the 100000000 limit named
                // in the server line, so the pouch must be refused.
                Play.Command("Inventory Money " + (99999950 - Logic.Static.Entity.User.Bag.Money));
                Play.CloseConsole();
                Play.Until(() => 99999950 == Logic.Static.Entity.User.Bag.Money, "the money given");
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_MoneyPouch");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "The bag cannot hold that much money."), "the money limit message");
                Assert.True(Play.ServerSaid("pass the bag's limit 100000000"));
                // The refused pouch is not spent, and the money is unchanged.
                Assert.Equal(1, Logic.Static.Entity.User.Bag.SortTree[pouch].StackCount);
                Assert.Equal(99999950, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A package box's use button asks to open it (the PackageItems row's items need three
        // free slots); its confirm puts the red and blue potions into the bag; the last box opens
        // with two free slots left, as its own slot is freed; with none left the fail popup shows
        // and nothing is sent.
        [Fact]
        public void PackageBoxesOpenIntoTheBagWhenItHasTheSlots()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(PackageBox));
        }

        private static void PackageBox()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // Flyweights of the red and blue potions. They index the bag's SortTree to read
                // each stack.
                var red = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23110);
                var blue = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23111);
                Play.OpenConsole();
                // Two boxes are granted for the first two opens.
                Play.Command("Inventory Item 34303 2");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_PotionPackage");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm"), "the box's question");
                Play.Tap("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm");
                // The box adds 30 red and 150 blue, so stacks of 40 and 155 mean the bag already
                // held 10 red and 5 blue.
                Play.Until(() => 40 == Logic.Static.Entity.User.Bag.SortTree[red].StackCount && 155 == Logic.Static.Entity.User.Bag.SortTree[blue].StackCount, "the box's potions");
                Assert.True(Play.ServerSaid("Hero1 opens 34303: 23110 x30, 23111 x150"));

                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.Bag, "the bag closed");
                Play.OpenConsole();
                // Eleven of item 23103 are granted before the second box, which changes the bag's
                // free slots for it.
                Play.Command("Inventory Item 23103 11");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_PotionPackage");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm"), "the box's question again");
                Play.Tap("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm");
                // Only the red stack is checked: 40 plus the box's 30 makes 70.
                Play.Until(() => 70 == Logic.Static.Entity.User.Bag.SortTree[red].StackCount, "the last box's potions");

                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.Bag, "the bag closed again");
                Play.OpenConsole();
                // A third box is granted for the case with no free slots.
                Play.Command("Inventory Item 34303 1");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_PotionPackage");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm"), "the box's question a third time");
                Play.Tap("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm");
                Play.Until(() => null != field.ItemPopupBoxInfoFailPopup && null != field.ItemPopupBoxInfoFailPopup.Control, "the fail popup");
                // The wait after the fail popup gives any request time to appear in the server
                // log. The count must still be 2, one line for each box that opened.
                Play.Wait(30);
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_OpenBoxPackage")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A growth potion's use button raises a character of level 1 to 3 by two levels (1 to 3,
        // then 3 to 5), one potion each; at level 5 the game's message shows and nothing is sent.
        [Fact]
        public void GrowthPotionsRaiseTheLevelWithinTheirRange()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(GrowthPotion));
        }

        private static void GrowthPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Three potions are granted: two raise the level, and one remains for the refused
                // use.
                Play.Command("Inventory Item 34304 3");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // Each pass expects two levels more. level - 2 is the level before the drink, and
                // the potions left are 2 after reaching 3 and 1 after reaching 5.
                foreach (int level in new[] { 3, 5 })
                {
                    Play.TapBagItem("Icon_GrowthPotion");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => level == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "level " + level);
                    Assert.True(Play.ServerSaid("Hero1 drinks 34304: level " + (level - 2) + " to " + level + ", " + (3 == level ? 2 : 1) + " left"));
                }

                Play.TapBagItem("Icon_GrowthPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Your level does not fit this potion."), "the level message");
                // Two request lines, one for each raise, show that the use at level 5 sent
                // nothing.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_UseGrowthPotion")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A character slot ticket's use button adds a slot to the account (3 become 4 to 7, one
        // ticket each); at the lobby's maximum the server refuses it and the ticket stays.
        [Fact]
        public void CharacterSlotTicketsAddSlotsUpToTheMaximum()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(CharacterSlotTicket));
        }

        private static void CharacterSlotTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var ticket = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(34305);
                Play.OpenConsole();
                // Five tickets are granted for the four slots from 4 to 7, so one stays after the
                // refusal.
                Play.Command("Inventory Item 34305 5");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Assert.Equal(3, Logic.Static.Entity.Account.CharacterSlotCount);
                for (int slots = 4; slots <= 7; slots++)
                {
                    // A for loop's variable is shared across passes, so it is copied into count
                    // before the lambda and the wait message capture it.
                    int count = slots;
                    Play.TapBagItem("Icon_AddCharSlot_Coupon");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => count == Logic.Static.Entity.Account.CharacterSlotCount, count + " slots");
                    // 8 - count is the tickets left: 5 granted, one spent per slot. Reaching 4
                    // slots leaves 4, and reaching 7 leaves 1.
                    Assert.True(Play.ServerSaid("Hero1 adds a character slot with ticket 34305: " + count + " slots, " + (8 - count) + " left"));
                }

                Play.TapBagItem("Icon_AddCharSlot_Coupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The refusal shows only in the server's log, so the wait polls ServerSaid instead
                // of client state.
                Play.Until(() => Play.ServerSaid("QA_UseAddCharSlot: refused, already 7 slots"), "the refusal");
                Assert.Equal(7, Logic.Static.Entity.Account.CharacterSlotCount);
                // The refused ticket is not spent, so one stays in the bag.
                Assert.Equal(1, Logic.Static.Entity.User.Bag.SortTree[ticket].StackCount);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A choice box's use button lists its PackageItems row's items; its use without a pick
        // shows the game's message and sends nothing; with the blue potions picked, the
        // question's confirm and the choice's confirm put them into the bag.
        [Fact]
        public void ChoiceBoxesGiveThePickedItems()
        {
            Isolated.Run(typeof(TicketAndBoxUseTests), nameof(ChoiceBox));
        }

        private static void ChoiceBox()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var blue = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23111);
                Play.OpenConsole();
                // Two boxes are granted, so the stack stays present after the first open.
                Play.Command("Inventory Item 34306 2");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_ChoiceBox");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.ItemPopupBoxInfoChoicePopup && null != field.ItemPopupBoxInfoChoicePopup.Control, "the choice list");
                Play.Tap("itempopupboxinfochoicepopup(Clone)/BtnUse");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Pick the items first."), "the pick message");

                // Choice rows are the active list items that have a check handler. The last one is
                // tapped, the row the blue potion count below expects to be picked.
                var rows = field.ItemPopupBoxInfoChoicePopup.Control.GetComponentsInChildren<NGameObject.NControl.NItemPopupBoxInfoChoicePopup.ChoiceListItem>().Where(row => row.gameObject.activeInHierarchy && null != row.BtnCheck.Handler).ToArray();
                Input.Tap(rows.Last().BtnCheck.gameObject);
                Play.Wait(3);
                Play.Tap("itempopupboxinfochoicepopup(Clone)/BtnUse");
                Play.Until(() => null != GameObject.Find("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm"), "the box's question");
                Play.Tap("itempopupboxinfoconfirmpopup(Clone)/BtnConfirm");
                Play.Until(() => null != GameObject.Find("itempopupboxinfochoiceconfirmpopup(Clone)/BtnConfirm"), "the choice's confirm");
                Play.Tap("itempopupboxinfochoiceconfirmpopup(Clone)/BtnConfirm");
                // The box adds 150, so a stack of 155 means the bag already held 5 blue potions.
                Play.Until(() => 155 == Logic.Static.Entity.User.Bag.SortTree[blue].StackCount, "the blue potions");
                Assert.True(Play.ServerSaid("Hero1 opens 34306, picking 23111 x150"));
                // One request line, from the picked open, shows that the use without a pick sent
                // nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_OpenBoxChoice")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
