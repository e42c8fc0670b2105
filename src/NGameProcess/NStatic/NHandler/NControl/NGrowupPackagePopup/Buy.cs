/*
 * On release, opens the purchase popup with the grow-up package popup's product, purchase and
 * local product.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGrowupPackagePopup
{
    public class Buy : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.NControl.GrowupPackagePopup popup = NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup;
            // The popup object and its Control must both exist, otherwise the press is ignored.
            if (popup == null || null == popup.Control) { return; }

            NGameProcess.NStatic.NFunction.PurchasePopup.Open(popup.Product, popup.Purchase, popup.LocalProduct);
        }
    }
}
