/*
 * Sends the purchase request for one item of a product list, identified by the product-list index
 * and the item index given at construction.
 */
using NBase.NObject;
using NGameObject.NControl;
using UnityEngine;
using Logic.NPerform.NGame.NStore;

namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NBuyItemInfo
{
    public class Buy : NBase.NObject.IHandler
    {
        private int productListIndex;
        private int itemIndex;

        public Buy(int productListIndex, int itemIndex)
        {
            this.productListIndex = productListIndex;
            this.itemIndex = itemIndex;
        }

        public void OnDown()
        { }

        public void OnLongDown()
        { }

        public void OnHover()
        { }

        public void OnUp()
        {
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.BuyItemInfo buyItemInfo = fieldObject.BuyItemInfo.Control;
            // While the buy popup's effect is running, the release is ignored and no request is
            // sent.
            if (true == buyItemInfo.EffectStart)
            {
                return;
            }

            QA_ProductListItemBuy.Send(productListIndex, itemIndex);
        }
    }
}
