/*
 * On release, opens the purchase popup with the first-package popup's product, purchase and local
 * product.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NFirstPackagePopup
{
    public class Buy : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.NControl.FirstPackagePopup popup = NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup;
            // Without the popup object there is nothing to buy, so the press is ignored.
            if (popup == null) { return; }

            NGameProcess.NStatic.NFunction.PurchasePopup.Open(popup.Product, popup.Purchase, popup.LocalProduct);
        }
    }
}
