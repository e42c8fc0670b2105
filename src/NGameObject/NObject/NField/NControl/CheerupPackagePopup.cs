namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CheerupPackagePopup]
    /// </summary>
    public class CheerupPackagePopup : AObjectControl
    {
        /// <summary>
        /// 판매 상품 정보
        /// </summary>
        public Logic.NTable.NDynamic.EventPackage.Product Product
        {
            // This holds the assigned product as is and stays null until set.
            get;
            set;
        }

        /// <summary>
        /// 보상목록 이미지 LanguageCode 
        /// </summary>
        public string PortraitImage
        {
            get;
            set;
        }

        /// <summary>
        /// 상품 설명 이미지 LanguageCode 
        /// </summary>
        public string ProductImage
        {
            get;
            set;
        }

        /// <summary>
        /// 꼭! 확인하써요 이미지 LanguageCode  
        /// </summary>
        public string DescriptionImage
        {
            get;
            set;
        }

        /// <summary>
        /// [생성자]
        /// </summary>
        public CheerupPackagePopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CheerupPackagePopup Control
        {
            get
            {
                // Returns null when the attached control is not a CheerupPackagePopup view.
                return base.GetControl() as NGameObject.NControl.CheerupPackagePopup;
            }
        }
    }
}
