/*
 * Closes the buy-item popup and, on the older popup path, goes back to the item-info popup for the
 * same product. The product row and cost are captured at construction. They are handed to
 * OnStoreItemInfoPopupOpen once the loader calls LoadComplete. Releases are ignored while the buy
 * popup's effect is running.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Flyweight = Logic.NTable.NFlyweight.NStore.ProductList.Flyweight;
using NGameProcess.NField.NFunction.NStore.NItemInfoPopup;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NBuyItemInfo
{
    public class Cancel : NBase.NObject.IHandler
    {
        Flyweight productListFly;
        int cost;

        public Cancel(Flyweight productListFly, int cost)
        {
            this.productListFly = productListFly;
            this.cost = cost;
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

            if (true == fieldObject.BuyItemInfo.Control.EffectStart)
            {
                return;
            }

            fieldObject.BuyItemInfo.Control.Close();

            // With the item-popup branch define on, closing the buy popup is all that happens.
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
            }
            else
            {                
                // An existing popup is already open or still loading, so no second load starts.
                if (null != fieldObject.ItemInfoPopup)
                {
                    return;
                }
                fieldObject.ItemInfoPopup = Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
            }
            
        }

        /// <summary>
        /// Unlike the store card's callback, this one does not check whether the store is still
        /// open before enabling the popup.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(objectControl == fieldObject.ItemInfoPopup);

            fieldObject.ItemInfoPopup.Control.Enable(true);
            NFunction.NStore.NItemInfoPopup.Common.OnStoreItemInfoPopupOpen(productListFly, cost);
        }
    }
}
