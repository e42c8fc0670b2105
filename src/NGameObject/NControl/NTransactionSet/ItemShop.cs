using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet
{
    /// <summary>
    /// Item shop: three buy tabs and a sell tab over the buy and sell pages, and the title of the
    /// kind of shop it is showing.
    /// </summary>
    public class ItemShop : MonoBehaviour
    {
        public enum ETab
        {
            Buy_0,
            Buy_1,
            Buy_2,
            Sell,
        }

        public enum EShopType
        {
            ItemShop,
            Mureung,
        }

        public CUITab Tab;
        public NItemShop.PageBuy PageBuy;
        public NItemShop.PageSell PageSell;
        public GameObject TitleItemShop;
        public GameObject TitleMureung;
        public GameObject TitleItemSellShop;

        public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight ShopListFlyweight;
        public ETab eTab { get; private set; }

        /// <summary>
        /// Shows the tab's page: the sell page for Sell, the buy page for a buy tab.
        /// </summary>
        public void SetTab(ETab tab)
        {
            eTab = tab;
            Tab.Change((int)tab);
            PageSell.gameObject.SetActive(ETab.Sell == tab);
            PageBuy.gameObject.SetActive(ETab.Sell != tab);
        }

        public void SetActiveTab(int index, bool active)
        {
            Tab.arrObj[index].SetActive(active);
        }

        /// <summary>
        /// Names a tab; a buy-button tab (isBuyButton) also comes back into view.
        /// </summary>
        public void SetTabName(bool isBuyButton, int index, string name)
        {
            if (isBuyButton)
                SetActiveTab(index, true);

            foreach (UILabel label in Tab.arrObj[index].GetComponentsInChildren<UILabel>(true))
                label.text = name;
        }

        public void SetTitle(EShopType type)
        {
            TitleItemShop.SetActive(EShopType.ItemShop == type);
            TitleMureung.SetActive(EShopType.Mureung == type);
            TitleItemSellShop.SetActive(false);
        }
    }
}
