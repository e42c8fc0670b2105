/*
 * Fills the gold-leaf shop purchase confirmation with one product and binds its buy button. Close
 * tears down the loaded popup.
 */
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NLanguage;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameObject.NControl.NTransactionSet.NGoldLeafShop
{
    /// <summary>
    /// Purchase confirmation of the gold-leaf shop: the product's icon, name and price in gold
    /// leaves, and its buy button. Closing it unloads the whole buy popup.
    /// </summary>
    public class BuyPopup : UnityEngine.MonoBehaviour
    {
        public CUIText ItemName;
        public CUIText Price;
        public CUIItemIcon ItemIcon;
        public CUIButton BtnCancel;
        public CUIButton BtnBuy;

        public void Open(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFlyweight, BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount)
        {
            // flyweight is the logic item table entry; its pair is cast to the client entry, which
            // holds the language key and the icon name.
            var itemBinary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ItemName.SetText(Language.Static.Instance.GetMessage(itemBinary.Language));
            ItemIcon.SetSprite(itemBinary.IconName);
            Price.SetText(price);
            // The buy handler carries the shop index, the product index and the item's table
            // index.
            BtnBuy.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.BtnBuy_ItemPopup(shopIndex, index, flyweight.Index);
            // Cancel goes onto StackBackButton, the same as the close buttons of the other popups.
            StackBackButton.Push(BtnCancel);
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup>.Unload(field.GoldLeafShopBuyPopup);
            // Nulled after unloading so the field no longer points at the unloaded popup and the
            // popup can be loaded again.
            field.GoldLeafShopBuyPopup = null;
        }
    }
}
