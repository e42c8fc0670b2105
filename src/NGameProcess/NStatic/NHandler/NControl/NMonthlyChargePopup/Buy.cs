/*
 * On release, opens the purchase popup for the item that the UI temp key selects in the popup
 * passed to the constructor.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NMonthlyChargePopup
{
    public class Buy : NBase.NObject.IHandler
    {
        private readonly NGameObject.NObject.NStatic.NControl.MonthlyChargePopup popup;

        public Buy(NGameObject.NObject.NStatic.NControl.MonthlyChargePopup popup)
        {
            this.popup = popup;
        }

        public void OnDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            // Presses on a missing or inactive popup are ignored.
            if (null == popup || !popup.Active) { return; }

            // The temp key must hold a boxed int for this unboxing cast; a key absent from
            // ItemInfoTree opens nothing.
            int key = (int)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameObject.NObject.NStatic.NControl.MonthlyChargePopup.ItemInfo itemInfo;
            if (!popup.ItemInfoTree.TryGetValue(key, out itemInfo)) { return; }

            NGameProcess.NStatic.NFunction.PurchasePopup.Open(itemInfo.Product, itemInfo.Purchase, itemInfo.LocalProduct);
        }
        public void OnLongDown() { }
    }
}
