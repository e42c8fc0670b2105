/*
 * Product button handler for the CristalCharge list that tells a tap apart from a scroll. OnDown
 * records the list's vertical scroll position. OnUp opens the purchase popup for the tapped item
 * only if the list moved 50 units or less since then.
 */
using NBase.NObject;
using NGameObject.NControl.NCristalCharge;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using Swift.Infra;
using UIBase.NComponent;
using UnityEngine;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NCristalCharge
{
    public class SelectProduct : global::NBase.NObject.IHandler
    {
        public void OnDown()
        {
            global::NGameObject.NObject.NStatic.NControl.CristalCharge objectControl = global::NGameObject.NObject.NStatic.Static.Instance.CristalCharge;
            if (null != objectControl && null != objectControl.Control)
            {
                // The position is truncated to an int; only the difference from it is used later.
                this.scrollBeginValue = (int)objectControl.Control.ProductList.DraggablePanel.transform.localPosition.y;
            }
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // The pressed item comes from the shared temp key; if it is anything else, the call
            // ends.
            CristalChargeItem product = global::UIBase.NComponent.Static.Instance.Temp.Key as CristalChargeItem;
            if (null == product)
            {
                return;
            }

            global::NGameObject.NObject.NStatic.NControl.CristalCharge objectControl = global::NGameObject.NObject.NStatic.Static.Instance.CristalCharge;
            if (null != objectControl && null != objectControl.Control)
            {
                int scrollOffset = (int)objectControl.Control.ProductList.DraggablePanel.transform.localPosition.y;
                // For example, pressed at 120 and released at 200 is a move of 80, so it counts as
                // a drag and nothing opens; released at 160 is a move of 40, and the popup opens.
                if (50 < Mathf.Abs(scrollOffset - this.scrollBeginValue))
                {
                    return;
                }
            }

            NGameProcess.NStatic.NFunction.PurchasePopup.Open(product.Product, product.Purchase, product.LocalProduct);
        }

        /// <summary>
        /// Scroll y recorded at the last OnDown, stored on each handler instance.
        /// </summary>
        int scrollBeginValue;
    }
}
