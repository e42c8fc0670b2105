using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet.NItemShop
{
    /// <summary>
    /// Sell page of the item shop: the items picked for selling (at most SelectListCount), their
    /// total price and the sell button.
    /// </summary>
    public class PageSell : MonoBehaviour
    {
        public CUIListNew SellItemList;
        public CUIButton Btn_Sell;
        public CUIText Price;
        public CUIText Counting;
        public GameObject BlankMessage;
        public int SelectListCount;

        public SelectList SelectList = new SelectList();
        // Money the picked items sell for.
        public long SellMetho;

        private ushort nextListKey = 0;

        /// <summary>
        /// Picks an item for selling with the given count, or takes it back if it is picked
        /// already; no more than SelectListCount items are picked. The rows, total and count are
        /// then rebuilt from the selection.
        /// </summary>
        public void SelectSellItem(Logic.NFeature.Item item, int stackCount)
        {
            if (SelectList.IsContains(item))
            {
                SelectList.Remove(item);
            }
            else
            {
                if (SelectListCount <= SelectList.Count)
                    return;
                while (SelectList.ListKeyTree.ContainsKey(nextListKey))
                    nextListKey++;
                SelectList.Insert(nextListKey, item, stackCount);
            }

            SellItemList.RemoveAll();
            SellMetho = 0;
            ushort index = 0;
            foreach (Logic.NFeature.Item listed in SelectList.ItemList.List)
            {
                int count = SelectList.StackCount(listed.Base.ItemNo);
                int price = listed.Base.Flyweight.SellPrice * count;
                AddSlotItem(index++, price, listed, count);
                SellMetho += price;
            }
            SellItemList.Sort();

            Price.SetText(SellMetho);
            Counting.SetText(SelectList.Count + "/" + SelectListCount);
            BlankMessage.SetActive(0 == SelectList.Count);
        }

        /// <summary>
        /// Adds one row for a picked item; tapping it takes the item at that position back.
        /// </summary>
        public void AddSlotItem(ushort index, int price, Logic.NFeature.Item item, int stackCount)
        {
            var row = SellItemList.Add(new UIBase.NComponent.NList.ListItem(), false) as Item;
            var itemBinary = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            row.Index = index;
            row.StackCount = stackCount;
            row.OriginMetho = price;
            row.SetName(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemBinary.Language));
            row.ItemIcon.SetSprite(itemBinary.IconName);
            row.ItemStackCount.SetText(1 < stackCount ? stackCount.ToString() : string.Empty);
            row.Price.SetText(price);
            row.Btn_Select.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.SellItemSelect(index);
            BlankMessage.SetActive(false);
        }
    }
}
