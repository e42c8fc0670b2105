/*
 * Responds to releasing the buy button on a crystal shop item popup by showing any pending system
 * message or, when none is pending, closing the item popup and opening direct-buy item selection
 * for the stored shop index; press, long-press and hover do nothing.
 */
using System;
using UnityEngine;

using Func = NGameProcess.NField.NFunction.NCristalShop.CristalShop;
using ResUtil = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>;

using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCristalShop
{
    public class BtnBuy : NBase.NObject.IHandler
    {
        /// <summary>
        /// Shop entry index, looked up in the crystal shop container and passed on to the
        /// direct-buy selection popup.
        /// </summary>
        private int cristalShopIndex;

        public BtnBuy(int cristalShopIndex)
        {
            this.cristalShopIndex = cristalShopIndex;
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
            // A non-empty Temp.Key is shown as a system message and ends the handler, so no
            // purchase starts.
            string name = (string)UIBase.NComponent.Static.Instance.Temp.Key;
            if (!string.IsNullOrEmpty(name))
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(name);
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Logic.NTable.NDynamic.CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalShopIndex);

            BinaryFlyweight item = cristalShop.ItemFlyweight;

            // Focus is cleared, the popup unloaded and its field reference set to null before the
            // direct-buy popup opens.
            field.ItemInfoPopup.FocusItem = null;
            ResUtil.Unload(field.ItemInfoPopup);			
            field.ItemInfoPopup = null;

            NGameObject.NControl.CristalShop cristalShopControl = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;

            // The cart's DirectBuy flag is set before the selection popup is shown.
            cristalShopControl.Cart.DirectBuy = true;
            Func.ShowPopupItemSelectDirectBuy(cristalShopIndex);
	    }
    }
}
