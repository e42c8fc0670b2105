/*
 * Buys and uses goods through the field's shops: the gold leaf shop, the event coin shop, the
 * beauty shop reached by NPC or by coupon, and a random box opened from the bag. Each scenario
 * enters the field as Hero1 and reaches a shop by tapping its NPC or using a bag item. It then
 * waits for each popup in turn and checks the bag, the account's cristals and the lines the server
 * wrote. Count reads an item's stack through the bag's sort tree. Play.Stop in a finally block
 * ends play even when an assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ShopTests
    {
        // Field01's maple seedling opens the gold leaf shop on its goods of the shop table; a good's
        // item popup opens the gold leaf buy dialog, whose buy the server stand-in sells for the gold
        // leaf of the level reward; a good dearer than the gold leaf left shows the game's message.
        [Fact]
        public void TheGoldLeafShopSellsForGoldLeafAndRefusesTooDearGoods()
        {
            Isolated.Run(typeof(ShopTests), nameof(BuyInTheGoldLeafShop));
        }

        private static void BuyInTheGoldLeafShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The shop needs gold leaf, so the level reward under the menu's package button is
                // claimed first.
                Play.Tap("MenuButton");
                Play.Tap("Package/Button");
                Play.Until(() => null != field.LevelRewardPopup && null != field.LevelRewardPopup.Control, "the level reward popup");
                Play.Tap("BtnLevelReward");
                // The reward is in once the bag holds 10 gold leaf. The purchase below is measured
                // from this balance.
                Play.Until(() => 10 == Logic.Static.Entity.User.Bag.GoldLeaf, "the level reward's gold leaf");
                // Two Escape presses back out of the reward popup and the menu. The 30 frames let
                // them close before the field is touched.
                Play.Key(KeyCode.Escape);
                Play.Key(KeyCode.Escape);
                Play.Wait(30);

                Play.Until(() => null != GameObject.Find("MapleSeedling"), "the maple seedling");
                Play.Tap("MapleSeedling");
                // The shop counts as ready only once its bag is open beside it.
                Play.Until(() => null != field.GoldLeafShop && null != field.Bag && null != field.Bag.Control, "the gold leaf shop and its bag");
                var rows = field.GoldLeafShop.Control.GoldLeaf.ItemList.ListItem;
                // Three goods are listed: index 0 is the red potion and index 2 is the elixir used
                // below.
                Assert.Equal(3, rows.Count);
                var redPotion = rows[0].Item as NGameObject.NControl.NTransactionSet.NGoldLeafShop.GoldLeafShopItem;
                Assert.Equal("Red Potion", redPotion.Name.Label.text);

                Input.Tap(redPotion.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potion's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.GoldLeafShopBuyPopup && null != field.GoldLeafShopBuyPopup.Control, "the gold leaf buy dialog");
                Play.Tap("BtnBuy");
                // The buy is done when the balance drops from 10 to 5 and the buy dialog has
                // closed.
                Play.Until(() => 5 == Logic.Static.Entity.User.Bag.GoldLeaf && null == field.GoldLeafShopBuyPopup, "the red potions bought");
                // The server sold item 23300 in a stack of three for 5 gold leaf, leaving 5.
                Assert.True(Play.ServerSaid("Hero1 bought 23300 x3 for 5 gold leaf, gold leaf 5"));
                // The bag's sort tree is keyed by the flyweight that SearchIndex finds for the
                // item index. That entry holds the stack of three just bought.
                var redPotionItem = Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23300)];
                Assert.Equal(3, redPotionItem.StackCount);

                var elixir = rows[2].Item as NGameObject.NControl.NTransactionSet.NGoldLeafShop.GoldLeafShopItem;
                // The elixir costs 50, more than the 5 left, which is the case this half of the
                // test needs.
                Assert.Equal(50, elixir.OriginCost);
                // Closing every item popup first makes the wait below see the elixir's popup, not
                // one left over from the red potion.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Input.Tap(elixir.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                Play.Tap("BtnShopBuy/Button");
                // Only the top message item is read, and it must say the gold leaf falls short.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough gold leaf.", "the not enough gold leaf message");
                // The refused good opens no buy dialog and leaves the balance at 5.
                Assert.Null(field.GoldLeafShopBuyPopup);
                Assert.Equal(5, Logic.Static.Entity.User.Bag.GoldLeaf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The maple seedling touched while the bag is open closes the bag, and the gold leaf shop
        // opens on its goods with a bag of its own.
        [Fact]
        public void TheGoldLeafShopOpensOverAnOpenBag()
        {
            Isolated.Run(typeof(ShopTests), nameof(OpenTheGoldLeafShopOverTheBag));
        }

        private static void OpenTheGoldLeafShopOverTheBag()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("MapleSeedling"), "the maple seedling");
                // The bag is opened before the seedling is tapped, so the shop opens over it.
                Play.OpenBag();
                Play.Tap("MapleSeedling");
                // Waiting on the goods count as well ensures the shop's list is filled before the
                // check.
                Play.Until(() => null != field.GoldLeafShop && null != field.Bag && null != field.Bag.Control && 3 == field.GoldLeafShop.Control.GoldLeaf.ItemList.ListItem.Count, "the gold leaf shop's goods");
                // The field's Suit reference is null once the shop has opened over the bag.
                Assert.Null(field.Suit);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A potion box given by the developer console is opened from its bag popup: the check popup's
        // confirm asks the server stand-in, which draws one of its RandomBox row's items and adds
        // the row's bonus shells in place of the box, and the result popup shows the item drawn;
        // with the bag too full for them, the fail popup shows and nothing is asked.
        [Fact]
        public void ARandomBoxOpensFromTheBagAndNotIntoAFullBag()
        {
            Isolated.Run(typeof(ShopTests), nameof(OpenARandomBox));
        }

        private static void OpenARandomBox()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var bagItems = Logic.Static.Entity.User.Bag.ItemTree.Values;
                Play.OpenConsole();
                // The console gives two boxes of item 27501: one to open now and one for the
                // full-bag attempt.
                Play.Command("Inventory Item 27501 2");
                Play.Until(() => bagItems.Any(item => 27501 == item.Base.Flyweight.Index), "the potion boxes given");
                Play.CloseConsole();

                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // The box is found by its icon name in the bag's consume tab.
                Play.TapBagItem("Icon_PotionBox");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.RandomBoxCheckPopup && null != field.RandomBoxCheckPopup.Control, "the check popup");
                // The check popup states how many kinds of item the box can give, and this box
                // gives 2.
                Assert.Equal("Open the box for 2 kinds of items?", field.RandomBoxCheckPopup.Control.MainDesc.Label.text);
                Play.Tap("ConfirmButton");
                Play.Until(() => null != field.RandomBoxResultPopup && null != field.RandomBoxResultPopup.Control, "the result popup");
                Assert.True(Play.ServerSaid("QA_UseRandomBox: Hero1 opens 27501: "));
                // The draw is random, so either of the box's two items is accepted.
                Assert.Contains(field.RandomBoxResultPopup.itemFlyweight.Index, new ushort[] { 23112, 23302 });
                // One box is spent, leaving 1, and the bonus shells stack to 5.
                Assert.Equal(1, Count(27501));
                Assert.Equal(5, Count(23120));

                Play.Tap("randomboxresultpopup(Clone)/ConfirmButton");
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                // Free slots are the bag's size less the slots in use. Example: size 40 with 12
                // used gives 28 free, and adding 27 items leaves exactly one. The wait below
                // confirms that one slot is left.
                int free = Logic.Static.Entity.User.Bag.Size - Logic.Static.Entity.User.Bag.NumerableItemCount;
                Play.OpenConsole();
                Play.Command("Inventory Item 23101 " + (free - 1));
                Play.Until(() => 1 == Logic.Static.Entity.User.Bag.Size - Logic.Static.Entity.User.Bag.NumerableItemCount, "the bag filled but one slot");
                Play.CloseConsole();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_PotionBox");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.RandomBoxCheckPopup && null != field.RandomBoxCheckPopup.Control, "the second check popup");
                Play.Tap("ConfirmButton");
                // One free slot is too few for the box's item and its shells, so the fail popup
                // opens instead of the result popup.
                Play.Until(() => null != field.RandomBoxFailPopup && null != field.RandomBoxFailPopup.Control, "the fail popup");
                Assert.EndsWith("There is not enough room in the bag.", field.RandomBoxFailPopup.Control.Desc.Label.text);
                // There is still only one QA_UseRandomBox line, so the second opening never
                // reached the server, and the box count stays at 1.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseRandomBox")));
                Assert.Equal(1, Count(27501));
            }
            finally
            {
                Play.Stop();
            }
        }

        // Field01's shell trader opens the event coin shop on its goods priced in snail shells; a
        // good's item popup opens the buy dialog, whose buy the server stand-in sells for the shells
        // of the bag; a good dearer than the shells held shows the game's message.
        [Fact]
        public void TheEventCoinShopSellsForCoinItemsAndRefusesTooDearGoods()
        {
            Isolated.Run(typeof(ShopTests), nameof(BuyInTheEventCoinShop));
        }

        private static void BuyInTheEventCoinShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("Npc_EventCoin"), "the shell trader");
                Play.Tap("Npc_EventCoin");
                Play.Until(() => null != field.EventCoinShop && null != field.Bag && null != field.Bag.Control, "the event coin shop and its bag");
                var rows = field.EventCoinShop.ItemShop.PageBuy.BuyItemList.ListItem;
                Assert.Equal(3, rows.Count);
                var redPotion = rows[0].Item as NGameObject.NControl.NTransactionSet.NItemShop.Item;
                // The red potion costs 2 shells, read from its first coin price label.
                Assert.Equal("2", redPotion.CoinPrices[0].Label.text);

                Input.Tap(redPotion.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potion's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog");
                Play.Tap("Btn_Buy");
                // Starting from 3 shells, the buy of 2 leaves 1 and closes the buy dialog.
                Play.Until(() => 1 == Count(23120) && null == field.BuyItemInfo, "the red potions bought");
                // The server sold item 23300 in a stack of two for 2 of item 23120, the shells
                // counted by Count.
                Assert.True(Play.ServerSaid("Hero1 bought 23300 x2 for 2 of 23120, 1 left"));
                Assert.Equal(2, Count(23300));

                // Clearing item popups first makes the next wait see the elixir's own popup.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Input.Tap((rows[2].Item as NGameObject.NControl.NTransactionSet.NItemShop.Item).Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough coins.", "the not enough coins message");
                // The refused good opens no buy dialog and spends no shells.
                Assert.Null(field.BuyItemInfo);
                Assert.Equal(1, Count(23120));
            }
            finally
            {
                Play.Stop();
            }
        }

        // Field01's hair stylist opens the beauty shop on its BeautyShop row's hairstyles; with no
        // style picked, its buy shows the game's fail popup; a picked style's buy popup and confirm
        // ask the server stand-in, which gives the player that hair for the row's cristals.
        [Fact]
        public void TheBeautyShopChangesTheHairForCristalsAndWantsAStylePicked()
        {
            Isolated.Run(typeof(ShopTests), nameof(ChangeTheHair));
        }

        private static void ChangeTheHair()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("Npc_Beauty"), "the hair stylist");
                Play.Tap("Npc_Beauty");
                Play.Until(() => null != field.BeautyShop && null != field.BeautyShop.Control, "the beauty shop");
                // The shop lists two styles, and the first is the hair the player already owns.
                Assert.Equal(2, field.BeautyShop.DicItem.Count);
                Assert.True(field.BeautyShop.DicItem[0].IsOwn);

                // Buying before any style is picked opens only the fail popup.
                Input.Tap(field.BeautyShop.Control.BuyButton.gameObject);
                Play.Until(() => null != field.BeautyShopPopup && null != field.BeautyShopPopup.Control, "the fail popup");
                Assert.Equal("Choose a style first.", field.BeautyShopPopup.Control.FailPopup.Description.Label.text);
                // The fail popup is closed through BeautyShop before a style is picked.
                NGameProcess.NField.NFunction.BeautyShop.ClosePopup();

                Input.Tap(field.BeautyShop.DicItem[1].listItem.Button.gameObject);
                // Two frames let the pick take effect before buy is tapped.
                Play.Wait(2);
                Input.Tap(field.BeautyShop.Control.BuyButton.gameObject);
                Play.Until(() => null != field.BeautyShopBuyPopup && null != field.BeautyShopBuyPopup.Control, "the buy popup");
                // The buy popup leads to a separate confirm popup, whose buy button sends the
                // change.
                Play.Tap("beautyshopbuypopup(Clone)/BuyButton");
                Play.Until(() => null != field.BeautyShopPopup && null != field.BeautyShopPopup.Control && field.BeautyShopPopup.Control.ConfirmPopup.gameObject.activeSelf, "the confirm popup");
                Input.Tap(field.BeautyShopPopup.Control.ConfirmPopup.BuyButton.gameObject);
                Play.Until(() => 27502 == Logic.Static.Entity.User.Property.Player.Hair.Index, "the new hair");
                Assert.True(Play.ServerSaid("QA_CustomizeShape: Hero1 takes hair 27502 for 100 cristals, cristals 200"));
                // Account.Cash holds the cristals: 300 less the style's 100 leaves 200.
                Assert.Equal(200, Logic.Static.Entity.Account.Cash);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A hair coupon given by the developer console is used from its bag popup: it opens the
        // beauty shop of its row with no stylist; with no style picked, the apply shows the fail
        // popup; a picked style's apply and confirm spend the coupon on it at the server stand-in.
        [Fact]
        public void ABeautyCouponChangesTheHairAndWantsAStylePicked()
        {
            Isolated.Run(typeof(ShopTests), nameof(UseABeautyCoupon));
        }

        private static void UseABeautyCoupon()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // The coupon has item index 27502, the same number as the hair it gives.
                Play.Command("Inventory Item 27502 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27502 == item.Base.Flyweight.Index), "the hair coupon given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_HairCoupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Using the coupon opens the beauty shop directly, with no NPC tapped.
                Play.Until(() => null != field.BeautyShop && null != field.BeautyShop.Control, "the coupon's beauty shop");

                Input.Tap(field.BeautyShop.Control.BuyButton.gameObject);
                Play.Until(() => null != field.BeautyShopPopup && null != field.BeautyShopPopup.Control, "the fail popup");
                Assert.Equal("Choose a style first.", field.BeautyShopPopup.Control.FailPopup.Description.Label.text);
                NGameProcess.NField.NFunction.BeautyShop.ClosePopup();

                Input.Tap(field.BeautyShop.DicItem[1].listItem.Button.gameObject);
                Play.Wait(2);
                Input.Tap(field.BeautyShop.Control.BuyButton.gameObject);
                // The coupon path shows the coupon confirm popup rather than the cristal one.
                Play.Until(() => null != field.BeautyShopPopup && null != field.BeautyShopPopup.Control && field.BeautyShopPopup.Control.CouponConfirmPopup.gameObject.activeSelf, "the coupon confirm popup");
                Input.Tap(field.BeautyShopPopup.Control.CouponConfirmPopup.BuyButton.gameObject);
                Play.Until(() => 27502 == Logic.Static.Entity.User.Property.Player.Hair.Index, "the new hair");
                Assert.True(Play.ServerSaid("QA_CustomizeShape: Hero1 takes hair 27502 for coupon 27502, 0 left"));
                // The single coupon is spent and gone from the bag, while the cristals stay at
                // 300.
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27502 == item.Base.Flyweight.Index);
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Looks up the bag's sort tree by the flyweight that SearchIndex returns for the item
        /// index, and returns that entry's stack count.
        /// </summary>
        private static int Count(int index)
        {
            return Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(index)].StackCount;
        }
    }
}
