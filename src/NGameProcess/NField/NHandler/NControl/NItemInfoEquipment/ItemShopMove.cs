/*
 * Hands an item from the equipment info popup to the item shop's sell flow. On release it switches
 * the shop to the Sell tab and selects the stored item on the shop bag's sell page. It then closes
 * the info popup the same way the cancel handler does.
 */
#region

using Logic.NFeature;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NTransactionSet.NBag;
using NGameProcess.NField.NFunction.NTransactionSet.NItemShop;
using ETab = NGameObject.NControl.NTransactionSet.ItemShop.ETab;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class ItemShopMove : IHandler
    {
        /// <summary>
        /// Captured at construction, so every release of this handler acts on the same item.
        /// </summary>
        private readonly Item item;

        public ItemShopMove(Item item)
        {
            this.item = item;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // The tab switch comes first, and the slot selection that follows targets the sell
            // page.
            ItemShop.ChangeTab(ETab.Sell);
            ShopBag.ShopSellPageSelectSlot(item);

            var field = Static.Instance.Field;
            var itemInfoPopupControl = field.ItemInfoPopup.Control;

            // The popup is disabled and unfocused, then unloaded and nulled on the field, so no
            // popup remains open after the move.
            Static.Instance.Field.ItemInfoPopup.Control.Disable();
            Static.Instance.Field.ItemInfoPopup.FocusItem = null;

            var fieldItem = Static.Instance.Field;
            Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldItem.ItemInfoPopup);
            fieldItem.ItemInfoPopup = null;
        }
    }
}
