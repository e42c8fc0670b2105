/*
 * On release, treats the UI temp key as an index into the popup's item list and opens the purchase
 * popup for that item.
 */
using System;
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NNewProductPackagePopup
{
    public class Buy : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            // The temp key must hold a boxed int.
            int key = (int)UIBase.NComponent.Static.Instance.Temp.Key;

            NGameObject.NObject.NStatic.NControl.NewProductPackagePopup popup = NGameObject.NObject.NStatic.Static.Instance.NewProductPackagePopup;
            // For example, with 3 items, a key of 3 or higher returns without opening anything.
            if (null == popup || null == popup.Control || popup.ItemInfoList.Count <= key) { return; }

            NGameObject.NObject.NStatic.NControl.NewProductPackagePopup.ItemInfo itemInfo = popup.ItemInfoList[key];
            NGameProcess.NStatic.NFunction.PurchasePopup.Open(itemInfo.product, itemInfo.purchase, itemInfo.localProduct);
        }
    }
}
