/*
 * Keeps the monthly package popup's layout number, background texture and a dictionary of per-item
 * entries, with a typed accessor to its control. Each ItemInfo bundles the product, purchase and
 * localized product with a remaining count, an offset and two text colors.
 */
using NGameObject.NPurchase;
using UnityEngine;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    public class MonthlyPackagePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public MonthlyPackagePopup()
        {
        }
        /// <summary>
        /// MonthlyPackagePopup.cs
        /// </summary>
        public NGameObject.NControl.MonthlyPackagePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.MonthlyPackagePopup;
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
        /// 각 아이템별 정보
        /// </summary>
        public global::System.Collections.Generic.Dictionary<int, MonthlyPackagePopup.ItemInfo> ItemInfoTree
        {
            // Unlike the CristalCharge tree, this dictionary is not created here, so it stays null
            // until one is assigned.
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
        /// 상품 정보
        /// </summary>
        public class ItemInfo
        {
            public Product product;
            public Purchase purchase;
            public LocalizedProduct localProduct;
            public int remainCount;
            public int productOffset;
            /// <summary>
            /// Both colors are 0,0,0,0, black with zero alpha, if left unset.
            /// </summary>
            public Color32 remainFontColor;
            public Color32 priceFontColor;

            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public ItemInfo()
            {
            }
        }
    }
}
