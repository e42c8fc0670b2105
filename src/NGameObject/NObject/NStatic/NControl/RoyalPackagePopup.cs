using NGameObject.NPurchase;
using System.Collections.Generic;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    /// <summary>
    /// Cached layout and per-product data for the royal package popup.
    /// </summary>
    public class RoyalPackagePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public RoyalPackagePopup()
        {
        }
        /// <summary>
        /// RoyalPackagePopup.cs
        /// </summary>
        public NGameObject.NControl.RoyalPackagePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.RoyalPackagePopup;
            }
        }
        /// <summary>
        /// 레이아웃
        /// </summary>
        public int Layout
        {
            get;
            set;
        }
        /// <summary>
        /// 각 상품별 정보
        /// </summary>
        public Dictionary<int, RoyalPackagePopup.ItemInfo> ItemInfoTree
        {
            get;
            set;
        }
        /// <summary>
        /// 배경 이미지
        /// </summary>
        public NBase.NObject.Resource.Texture BackgroundImage
        {
            get;
            set;
        }
        /// <summary>
        /// 상품 정보 입니다.
        /// </summary>
        public class ItemInfo
        {
            /// <summary>
            /// 판매 제품
            /// </summary>
            public Product product;
            /// <summary>
            /// 구매 정보
            /// </summary>
            public Purchase purchase;
            /// <summary>
            /// 현지화 제품
            /// </summary>
            public LocalizedProduct localProduct;
            /// <summary>
            /// Offset for this product within the popup.
            /// </summary>
            public int productOffset;
            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public ItemInfo()
            {

            }
        }
    }
}
