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
                Play.Tap("MenuButton");
                Play.Tap("Package/Button");
                Play.Until(() => null != field.LevelRewardPopup && null != field.LevelRewardPopup.Control, "the level reward popup");
                Play.Tap("BtnLevelReward");
                Play.Until(() => 10 == Logic.Static.Entity.User.Bag.GoldLeaf, "the level reward's gold leaf");
                Play.Key(KeyCode.Escape);
                Play.Key(KeyCode.Escape);
                Play.Wait(30);

                Play.Tap("MapleSeedling");
                Play.Until(() => null != field.GoldLeafShop && null != field.Bag && null != field.Bag.Control, "the gold leaf shop and its bag");
                var rows = field.GoldLeafShop.Control.GoldLeaf.ItemList.ListItem;
                Assert.Equal(3, rows.Count);
                var redPotion = rows[0].Item as NGameObject.NControl.NTransactionSet.NGoldLeafShop.GoldLeafShopItem;
                Assert.Equal("Red Potion", redPotion.Name.Label.text);

                Input.Tap(redPotion.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potion's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.GoldLeafShopBuyPopup && null != field.GoldLeafShopBuyPopup.Control, "the gold leaf buy dialog");
                Play.Tap("BtnBuy");
                Play.Until(() => 5 == Logic.Static.Entity.User.Bag.GoldLeaf && null == field.GoldLeafShopBuyPopup, "the red potions bought");
                Assert.True(Play.ServerSaid("Hero1 bought 23300 x3 for 5 gold leaf, gold leaf 5"));
                var redPotionItem = Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23300)];
                Assert.Equal(3, redPotionItem.StackCount);

                var elixir = rows[2].Item as NGameObject.NControl.NTransactionSet.NGoldLeafShop.GoldLeafShopItem;
                Assert.Equal(50, elixir.OriginCost);
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Input.Tap(elixir.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough gold leaf.", "the not enough gold leaf message");
                Assert.Null(field.GoldLeafShopBuyPopup);
                Assert.Equal(5, Logic.Static.Entity.User.Bag.GoldLeaf);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
