/*
 * On release, closes the purchase popup, but only when its object and control exist and VisibleSet
 * is active in the hierarchy.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NPurchasePopup
{
    public class Cancel : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.NControl.PurchasePopup popup = NGameObject.NObject.NStatic.Static.Instance.PurchasePopup;
            if (null == popup || null == popup.Control) { return; }
            // activeInHierarchy is false if VisibleSet or any of its parents is inactive.
            if (!popup.Control.VisibleSet.activeInHierarchy) { return; }

            NGameProcess.NStatic.NFunction.PurchasePopup.Close();
        }
    }
}
