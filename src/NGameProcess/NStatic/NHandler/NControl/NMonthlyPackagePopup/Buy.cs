/*
 * On release, finds the package item keyed by the UI temp key and opens the purchase popup with
 * its product, purchase and local product.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NMonthlyPackagePopup
{
    public class Buy : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            int key = (int)UIBase.NComponent.Static.Instance.Temp.Key;

            NGameObject.NObject.NStatic.NControl.MonthlyPackagePopup popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup;
            if (null == popup || null == popup.Control) { return; }

            NGameObject.NObject.NStatic.NControl.MonthlyPackagePopup.ItemInfo itemInfo = null;
            popup.ItemInfoTree.TryGetValue(key, out itemInfo);
            // A missing key leaves itemInfo null, and a remainCount of 0 also stops the purchase.
            if(null == itemInfo || 0 == itemInfo.remainCount) { return; }

            NGameProcess.NStatic.NFunction.PurchasePopup.Open(itemInfo.product, itemInfo.purchase, itemInfo.localProduct);
        }
    }
}
