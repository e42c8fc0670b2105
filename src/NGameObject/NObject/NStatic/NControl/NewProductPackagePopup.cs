/*
 * Stores the new product package popup's data: a list of product, purchase and localized product
 * triples, and a background image given as a string rather than as a texture like the other
 * package popups.
 */
using NGameObject.NPurchase;
using System.Collections.Generic;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    public class NewProductPackagePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public NewProductPackagePopup()
        {

        }
        /// <summary>
        /// NewProductPackagePopup.cs
        /// </summary>
        public NGameObject.NControl.NewProductPackagePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.NewProductPackagePopup;
            }
        }
        /// <summary>
        /// 각 아이템별 정보
        /// </summary>
        public List<NewProductPackagePopup.ItemInfo> ItemInfoList
        {
            // No list is created here, so ItemInfoList is null until a caller assigns one. Entries
            // keep the order the caller gives them.
            get;
            set;
        }
        /// <summary>
        ///  배경 이미지
        /// </summary>
        public string BackgroundImage
        {
            get;
            set;
        }
        /// <summary>
        /// 아이템 정보 입니다.
        /// </summary>
        public class ItemInfo
        {
            public Product product;
            public Purchase purchase;
            public LocalizedProduct localProduct;
            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public ItemInfo()
            {

            }
        }
    }
}
