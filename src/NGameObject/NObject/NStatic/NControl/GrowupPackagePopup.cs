/*
 * Carries the values for the growup package popup: purchase and product records, the localized
 * product, a sort offset, a font color and two textures, plus a typed accessor to its control. All
 * are plain properties with no checks.
 */
using NGameObject.NPurchase;
using UnityEngine;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    public class GrowupPackagePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public GrowupPackagePopup()
        {

        }
        /// <summary>
        /// GrowupPackagePopup.cs
        /// </summary>
        public NGameObject.NControl.GrowupPackagePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.GrowupPackagePopup;
            }
        }
        public Purchase Purchase
        {
            get;
            set;
        }
        public Product Product
        {
            get;
            set;
        }
        public LocalizedProduct LocalProduct
        {
            get;
            set;
        }
        public int SortOffset
        {
            get;
            set;
        }
        /// <summary>
        /// An unset FontColor is 0,0,0,0, that is, black with zero alpha.
        /// </summary>
        public Color32 FontColor
        {
            get;
            set;
        }
        /// <summary>
        /// 배경 이미지
        /// </summary>
        public NBase.NObject.Resource.Texture BackgroundTexture
        {
            get;
            set;
        }
        public NBase.NObject.Resource.Texture ProductTexture
        {
            get;
            set;
        }
    }
}
