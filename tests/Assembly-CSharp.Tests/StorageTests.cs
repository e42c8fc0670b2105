/*
 * Tests Field01's storage keeper through the storage window and the bag beside it. The cases are
 * storing items, taking them back out, buying storage slots, and moving money. Small helpers open
 * the storage, open an item's popup and read the newest system message, and every scenario waits
 * on them. Each case checks the client's numbers and the server's log lines, and counts the
 * requests sent so that empty or refused input is shown to send nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// Taps a slot's button and returns only when the item popup is active in the hierarchy, so
        /// that the popup's buttons can be found by path.
        /// </summary>
        private static void OpenPopup(GameObject button)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Input.Tap(button);
            Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
        }

        /// <summary>
        /// Returns the text of the newest system message item, index 0; it throws if no message
        /// item exists yet.
        /// </summary>
        private static string Message()
        {
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // The storage keeper of Field01 is contacted through its select box.
        private static void OpenStorage()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The keeper object has to be spawned before it can be tapped by name.
            Play.Until(() => null != GameObject.Find("Npc_Storage"), "the storage keeper");
            Play.Tap("Npc_Storage");
            // Both the storage and the bag have to be up, because the store and take-out flows
            // read the bag's slots.
            Play.Until(() => null != field.Storage && null != field.Bag && null != field.Bag.Control && field.Bag.Control.gameObject.activeInHierarchy, "the storage and its bag");
        }

        // The storage NPC of Field01 opens the storage beside the bag: a bag equipment is stored
        // from its popup, some of a potion stack through the count pad (confirming no count shows
        // the game's message and sends nothing), and part of the stored potions taken out again.
        [Fact]
        public void TheStorageNpcStoresBagItemsAndGivesThemBack()
        {
            Isolated.Run(typeof(StorageTests), nameof(StoreAndTakeOut));
        }

        private static void StoreAndTakeOut()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Logic.NFeature.NProperty.Storage storage = Logic.Static.Entity.User.Storage;
                OpenStorage();
                // The Select is lazy, so each First below enumerates the rows shown at that
                // moment. After the tab switch to Consume, the same query finds the red potion.
                var bagSlots = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>());

                OpenPopup(bagSlots.First(slot => slot.ItemIcon.Sprite.spriteName == "Item_WoodenSword").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnStoragePutItem/Button");
                Play.Until(() => 1 == storage.ItemTree.Count, "the wooden sword stored");
                Assert.True(Play.ServerSaid("Hero1 stores 23101 x1, storage 1 of 20"));
                // The slot label shows used over total slots: 1 stored item of 20.
                Assert.Equal("1 / 20", field.Storage.Control.storage.SlotInfoDouble.Base.Label.text);

                Play.Tap("bag(Clone)/bag/Tab/Consume");
                OpenPopup(bagSlots.First(slot => slot.ItemIcon.Sprite.spriteName == "Item_RedPotion").SlotButton.gameObject);
                Play.Tap("Popup_Base/ButtonSet/BtnStoragePutItem/Button");
                Play.Until(() => null != GameObject.Find("ItemTransaction/ConfirmButton"), "the count pad");
                // Confirming before any digit is typed has to give only the "Enter a count."
                // message.
                Play.Tap("ItemTransaction/ConfirmButton");
                Play.Until(() => Message() == "Enter a count.", "the count message");
                Play.Tap("ItemTransaction/Number4Button");
                Play.Tap("ItemTransaction/ConfirmButton");
                Play.Until(() => 2 == storage.ItemTree.Count, "four red potions stored");
                Assert.True(Play.ServerSaid("Hero1 stores 23110 x4, storage 2 of 20"));
                // 4 of the red potion stack went into storage and 6 remain in the bag, so the
                // stack began at 10.
                Assert.Equal(6, Logic.NFeature.Item.GetStackCount(Logic.Static.Entity.User.Bag.ItemTree.Values.First(item => 23110 == item.Base.Flyweight.Index)));

                Play.Tap("storage/Tab/Consume");
                // The storage's Consume tab holds only the potions, so its first item index is the
                // stored stack.
                OpenPopup(GameObject.Find("storage/ItemList/DraggablePanel/item index:0"));
                Play.Tap("Popup_Base/ButtonSet/BtnStoragePopItem/Button");
                Play.Until(() => null != GameObject.Find("ItemTransaction/Number3Button"), "the count pad");
                Play.Tap("ItemTransaction/Number3Button");
                Play.Tap("ItemTransaction/ConfirmButton");
                Play.Until(() => Play.ServerSaid("Hero1 takes 23110 x3 out of the storage, storage 2 of 20"), "three red potions taken out");
                // 4 stored minus 3 taken out leaves 1.
                Play.Until(() => 1 == Logic.NFeature.Item.GetStackCount(storage.ItemTree.Values.First(item => 23110 == item.Base.Flyweight.Index)), "one red potion left stored");
                // Two store requests, for the sword and the 4 potions, prove the empty confirm
                // sent nothing.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("CQ_MoveFromBagToStorage")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The storage's slot button opens the expansion popup, whose confirm buys the Storage
        // sheet's next row for its cristals (20 slots become 24); the row after it, above the
        // player's level, shows the game's message and asks the server nothing.
        [Fact]
        public void TheStorageIsExpandedForCristalsAndNotAboveTheLevel()
        {
            Isolated.Run(typeof(StorageTests), nameof(Expand));
        }

        private static void Expand()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                OpenStorage();
                // The storage starts at 20 slots.
                Assert.Equal(20, Logic.Static.Entity.User.Storage.TotalSize);

                Play.Tap("storage/SlotPlusButton");
                Play.Until(() => null != GameObject.Find("StorageExpansion/ConfirmButton"), "the expansion popup");
                Play.Tap("StorageExpansion/ConfirmButton");
                // The popup has to be closed as well, so that the next SlotPlusButton tap opens a
                // fresh popup.
                Play.Until(() => 24 == Logic.Static.Entity.User.Storage.TotalSize && null == field.StoragePopup, "the storage of 24 slots");
                // One row costs 100 cristals and leaves 200, so the player began with 300.
                Assert.True(Play.ServerSaid("Hero1 expands the storage to 24 slots for 100 cristals, cristals 200"));
                // The window shows all 24 slots, not just the new count.
                Assert.Equal(24, field.Storage.Control.storage.ItemList.DraggablePanel.ShownList.Count());

                Play.Tap("storage/SlotPlusButton");
                Play.Until(() => null != GameObject.Find("StorageExpansion/ConfirmButton"), "the next expansion's popup");
                Play.Tap("StorageExpansion/ConfirmButton");
                // The level check is done on the client: the message shows, the size stays 24, and
                // the request count below is still 1.
                Play.Until(() => Message() == "Your level is too low.", "the level message");
                Assert.Equal(24, Logic.Static.Entity.User.Storage.TotalSize);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_ExpandStorage")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The storage's deposit and withdrawal buttons open the money pad: confirming no amount
        // shows the game's message and sends nothing, 300 go from the bag into the storage and
        // 100 come back.
        [Fact]
        public void MoneyIsDepositedIntoTheStorageAndWithdrawn()
        {
            Isolated.Run(typeof(StorageTests), nameof(Money));
        }

        private static void Money()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                OpenStorage();
                Play.Tap("storage/DepositButton");
                Play.Until(() => null != GameObject.Find("MoneyTransaction/ConfirmButton"), "the deposit's pad");
                Play.Tap("MoneyTransaction/ConfirmButton");
                // An empty amount gives this message, and the count of deposit requests below
                // shows that nothing was sent.
                Play.Until(() => Message() == "Enter an amount.", "the amount message");
                Play.Tap("MoneyTransaction/Number3Button");
                Play.Tap("MoneyTransaction/Number0Button");
                Play.Tap("MoneyTransaction/Number0Button");
                Play.Tap("MoneyTransaction/ConfirmButton");
                // The bag began with 1000: 300 moved gives 700 in the bag and 300 in storage.
                Play.Until(() => 300 == Logic.Static.Entity.User.Storage.Money && 700 == Logic.Static.Entity.User.Bag.Money, "300 deposited");
                Assert.True(Play.ServerSaid("Hero1 deposits 300, money 700, storage money 300"));

                // The withdrawal pad is found by the same MoneyTransaction path, so the deposit
                // pad has to be gone first or the next wait would pass at once.
                Play.Until(() => null == NGameObject.NObject.Static.Instance.Field.StoragePopup, "the pad closed");
                Play.Tap("storage/WithdrawalButton");
                Play.Until(() => null != GameObject.Find("MoneyTransaction/ConfirmButton"), "the withdrawal's pad");
                Play.Tap("MoneyTransaction/Number1Button");
                Play.Tap("MoneyTransaction/Number0Button");
                Play.Tap("MoneyTransaction/Number0Button");
                Play.Tap("MoneyTransaction/ConfirmButton");
                // Withdrawing 100 moves it back: storage 300 to 200 and bag 700 to 800.
                Play.Until(() => 200 == Logic.Static.Entity.User.Storage.Money && 800 == Logic.Static.Entity.User.Bag.Money, "100 withdrawn");
                // One deposit request in all means the empty confirm sent none.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_DepositMoney")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
