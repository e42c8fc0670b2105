using NGameObject.NPurchase;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    /// <summary>
    /// Cached purchase data for the first-package popup. Control is null when the attached control
    /// has another type.
    /// </summary>
    public class FirstPackagePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public FirstPackagePopup()
        {

        }
        /// <summary>
        /// FirstPackagePopup.cs
        /// </summary>
        public NGameObject.NControl.FirstPackagePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.FirstPackagePopup;
            }
        }
        /// <summary>
        /// 판매 제품 정보
        /// </summary>
        public Product Product
        {
            get;
            set;
        }
        /// <summary>
        /// 구매 정보
        /// </summary>
        public Purchase Purchase
        {
            get;
            set;
        }
        /// <summary>
        /// 제품 현지화 설정
        /// </summary>
        public LocalizedProduct LocalProduct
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
    }
}
