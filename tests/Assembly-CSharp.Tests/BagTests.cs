/*
 * Drives the bag, the item shop and the quick slots through taps as Hero1, who starts with nine
 * bag items and money 1000. It checks the bag, the suit, the shown system message and the server's
 * log lines. Each fact passes a private body by name to Isolated.Run, and each body starts and
 * stops play around its steps. Slot finds a bag row by its icon's sprite name, and OpenPopup taps
 * a button and waits for the item popup. Refused actions are checked by counting the request lines
 * the server logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class BagTests
    {
        /// <summary>
        /// Searches only the rows the drag panel shows, so the wanted item must be on the current
        /// tab; First throws if no shown row has that icon.
        /// </summary>
        private static NGameObject.NControl.NTransactionSet.BagSlot Slot(string icon)
        {
            var bag = NGameObject.NObject.Static.Instance.Field.Bag.Control.bag;
            return bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                .First(slot => slot.ItemIcon.Sprite.spriteName == icon);
        }

        /// <summary>
        /// True when any suit slot holds an item of that flyweight index.
        /// </summary>
        private static bool Wears(ushort index)
        {
            return Logic.Static.Entity.User.Property.Suit.SlotTree.Values.Any(slot => slot.Item.Base.Flyweight.Index == index);
        }

        /// <summary>
        /// The wait also needs the popup active in the hierarchy, so a popup object that exists but
        /// is hidden does not count.
        /// </summary>
        private static void OpenPopup(GameObject button)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Input.Tap(button);
            Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
        }

        // A bag item's popup puts the equipment on (the server moves it from the bag to the suit)
        // and the suit slot's popup takes it off again; an equipment above the player's level
        // shows the game's message and sends nothing.
        [Fact]
        public void BagEquipmentIsPutOnAndTakenOffAndTooHighLevelIsRefused()
        {
            Isolated.Run(typeof(BagTests), nameof(EquipAndUnequip));
        }

        private static void EquipAndUnequip()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();
                Assert.Equal(9, Logic.Static.Entity.User.Bag.ItemTree.Count);

                OpenPopup(Slot("Item_WoodenSword").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                // Putting on the wooden sword moves it to weapon slot 0, leaving 8 of the 9 items
                // in the bag.
                Play.Until(() => Wears(23101), "the wooden sword worn");
                Assert.True(Play.ServerSaid("Hero1 wears 23101 in Weapon slot 0"));
                Assert.Equal(8, Logic.Static.Entity.User.Bag.ItemTree.Count);

                // The worn weapon's popup opens from the suit view's weapon slot, found by its
                // hierarchy path.
                OpenPopup(GameObject.Find("suit(Clone)/suit/EquipGroupSet/Weapon"));
                Play.Tap("Popup_Base/ButtonSet/BtnUnEquip/Button");
                Play.Until(() => !Wears(23101) && 9 == Logic.Static.Entity.User.Bag.ItemTree.Count, "the wooden sword back in the bag");
                Assert.True(Play.ServerSaid("Hero1 takes off 23101 into the bag"));

                // The take-off popup is still open; closing it first keeps OpenPopup's wait from
                // passing on it at once.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                OpenPopup(Slot("Item_IronSword").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                // The iron sword is above Hero1's level, so the first system message must be the
                // refusal.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Your level is too low to equip this.", "the level message");
                Assert.False(Wears(23102));
                // Two move requests: the put-on and the take-off. The refused iron sword added
                // none.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("CQ_MoveFrom")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // On the item shop's sell tab a bag item is picked and sold through the sell popup: the
        // server takes it from the bag for its sell price; the sell button with nothing picked
        // shows the game's message.
        [Fact]
        public void AShopSellsABagItemForMoneyAndAsksForAPickFirst()
        {
            Isolated.Run(typeof(BagTests), nameof(Sell));
        }

        private static void Sell()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("EtcShopMenu/Button");
                // The shop opens together with the bag, whose rows Slot reads.
                Play.Until(() => null != field.Shop && null != field.Bag && null != field.Bag.Control, "the item shop and its bag");
                Play.Tap("shop(Clone)/ItemShop/Tab/Sell");
                Input.Tap(Slot("Item_WoodenSword").SlotButton.gameObject);
                // On the sell tab, tapping a row picks it, and the pick is counted in the sell
                // page's select list.
                Play.Until(() => 1 == field.Shop.ItemShop.PageSell.SelectList.Count, "the wooden sword picked");
                Play.Tap("shop(Clone)/ItemShop/PageSell/Btn_Sell");
                Play.Until(() => null != GameObject.Find("selliteminfo(Clone)/Btn_Confirm"), "the sell popup");
                Play.Tap("selliteminfo(Clone)/Btn_Confirm");
                // Money goes from 1000 to 1050 for the wooden sword's sell price of 50.
                Play.Until(() => 1050 == Logic.Static.Entity.User.Bag.Money, "the money of the sale");
                Assert.True(Play.ServerSaid("Hero1 sold 1 items for 50, money 1050"));
                Assert.Equal(8, Logic.Static.Entity.User.Bag.ItemTree.Count);
                // The sale's own answer, after its money, empties the picks.
                Play.Until(() => 0 == field.Shop.ItemShop.PageSell.SelectList.Count, "the picks emptied");

                Play.Tap("shop(Clone)/ItemShop/PageSell/Btn_Sell");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Pick the items to sell first.", "the pick message");
                // Only the first sale sent a sell request; the empty pick sent none.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_SellItems")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A bag item's popup drops it after the drop popup's confirm; its cancel keeps it.
        [Fact]
        public void ABagItemIsDroppedOnConfirmAndKeptOnCancel()
        {
            Isolated.Run(typeof(BagTests), nameof(Drop));
        }

        private static void Drop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();

                OpenPopup(Slot("Item_IronSword").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnDrop/Button");
                Play.Until(() => null != GameObject.Find("itempopupdroppopup(Clone)/BtnCancel"), "the drop popup");
                // Cancel closes only the drop popup. The item popup stays open, so its drop button
                // is tapped again below without reopening it.
                Play.Tap("itempopupdroppopup(Clone)/BtnCancel");
                Play.Until(() => null == field.ItemPopupDropPopup, "the drop popup closed");
                Assert.Equal(9, Logic.Static.Entity.User.Bag.ItemTree.Count);

                Play.Tap("Popup_Base/ButtonSet/BtnDrop/Button");
                Play.Until(() => null != GameObject.Find("itempopupdroppopup(Clone)/BtnConfirm"), "the drop popup");
                Play.Tap("itempopupdroppopup(Clone)/BtnConfirm");
                // A confirmed drop removes the iron sword, taking the bag from 9 to 8 items, and
                // closes the item popup as well.
                Play.Until(() => 8 == Logic.Static.Entity.User.Bag.ItemTree.Count && null == field.ItemPopup, "the iron sword dropped");
                Assert.True(Play.ServerSaid("Hero1 dropped 23102 x1"));
                // One drop answer in the log, so the cancel sent nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_DropItem")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // On the bag's consume tab a potion's popup uses one: the server raises health and mana
        // up to the maximum, tells the client so and takes the potion off its stack; a potion
        // above the player's level shows the game's message and sends nothing.
        [Fact]
        public void APotionIsUsedAndOneAboveThePlayersLevelIsRefused()
        {
            Isolated.Run(typeof(BagTests), nameof(UsePotion));
        }

        private static void UsePotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();
                // Potions are on the consume tab, and Slot sees only the shown rows.
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // The bag's sorted tree is keyed by the flyweight position found for index 23110,
                // which gives the red potion stack.
                var redPotion = Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23110)];

                OpenPopup(Slot("Item_RedPotion").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The stack falls from 10 to 9.
                Play.Until(() => 9 == redPotion.StackCount, "a red potion used");
                // Health is already 100, so the potion leaves it at the maximum.
                Assert.True(Play.ServerSaid("Hero1 drinks 23110, health 100 to 100, mana 100"));
                Assert.Equal(100, Logic.Static.Entity.User.Property.Actor.Health64);

                // Closes the red potion's popup so the next OpenPopup waits for the orange
                // potion's own popup.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                OpenPopup(Slot("Item_OrangePotion").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You need level 10 to use this.", "the level message");
                // Only the red potion sent a use request.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_UsePotion")));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Waits for the registration list, taps the row whose slot entry has the given flyweight
        /// index, and waits until the quick slot tree holds that potion. First throws if no shown
        /// row has it.
        /// </summary>
        private static void Register(ushort index)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the registration list");
            var rows = field.ShortcutsRegistPopup.Control.SelectList.DraggablePanel.ShownList;
            Input.Tap(rows.First(row => field.ShortcutsRegistPopup.DicSlot[row.Index].Flyweight.Index == index).gameObject);
            Play.Until(() => Logic.Static.Entity.User.QuickSlot.ItemTree.Values.Any(item => item.Index == index), "the potion registered");
        }

        // An empty potion quick slot of the main interface opens the list of potions for it; the
        // picked potion is registered by the server and the slot then uses it; a potion above
        // the player's level shows the game's message and sends nothing.
        [Fact]
        public void QuickSlotPotionsAreRegisteredAndUsed()
        {
            Isolated.Run(typeof(BagTests), nameof(QuickSlotPotion));
        }

        private static void QuickSlotPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var bluePotion = Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23111)];

                // The empty slot's inactive button opens the registration list; once the potion is
                // registered, the active button uses it.
                Play.Tap("MPPotionSlot/InActiveButton");
                Register(23111);
                Assert.True(Play.ServerSaid("Hero1 puts 23111 in quick slot 1"));
                Play.Tap("MPPotionSlot/ActiveButton");
                // The blue potion stack drops by one to 4.
                Play.Until(() => 4 == bluePotion.StackCount, "a blue potion used");
                Assert.True(Play.ServerSaid("Hero1 drinks 23111"));

                Play.Tap("HPPotionSlot/InActiveButton");
                // The level-10 potion is registered without complaint; only its use is refused.
                Register(23112);
                Play.Tap("HPPotionSlot/ActiveButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You need level 10 to use this.", "the level message");
                // The single use request is the blue potion's.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_UsePotion")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
