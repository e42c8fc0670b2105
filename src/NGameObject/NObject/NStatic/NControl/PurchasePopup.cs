/*
 * Keeps the product and purchase records and a description string for the purchase popup, next to
 * a typed accessor that yields null when the base control is not a PurchasePopup control.
 */
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    public class PurchasePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public PurchasePopup()
        {
        }
        /// <summary>
        /// PurchasePopup.cs
        /// </summary>
        public NGameObject.NControl.PurchasePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.PurchasePopup;
            }
        }
        public Product Product
        {
            get;
            set;
        }
        public Purchase Purchase
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
    }
}
