/*
 * Keeps the data for the crystal charge popup: a typed accessor to its control and a table of
 * per-product purchase details keyed by an int.
 */
namespace NGameObject.NObject.NStatic.NControl
{
    public class CristalCharge : AObjectControl
    {
        /// <summary>
        /// Created with the object and never replaced, so PurchaseTree is never null. Callers fill
        /// and clear this same dictionary, and adding a key twice throws.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<int, CristalCharge.PurchaseInfo> purchaseTree = new global::System.Collections.Generic.Dictionary<int, CristalCharge.PurchaseInfo>();

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public CristalCharge()
        {

        }
        /// <summary>
        /// CristalCharge.cs
        /// </summary>
        public NGameObject.NControl.CristalCharge Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.CristalCharge;
            }
        }
        /// <summary>
        /// 각 제품별 정보
        /// </summary>
        public global::System.Collections.Generic.Dictionary<int, CristalCharge.PurchaseInfo> PurchaseTree
        {
            get
            {
                return this.purchaseTree;
            }
        }
        /// <summary>
        /// 제품 정보 입니다.
        /// </summary>
        public class PurchaseInfo
        {
            /// <summary>
            /// Purchase record, product and localized product for one entry; all are null until
            /// filled.
            /// </summary>
            public Logic.NTable.NDynamic.Purchase purchase;
            public Logic.NTable.NDynamic.EventPackage.Product product;
            public NGameObject.NPurchase.LocalizedProduct localProduct;
            /// <summary>
            /// 남은 구매 횟수
            /// </summary>
            public int remainCount;

            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public PurchaseInfo()
            {

            }
        }
    }
}
