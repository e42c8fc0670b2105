namespace NGameObject.NControl
{
    /// <summary>
    /// The beauty shop's inner popups; each one pushes its own back button when it opens.
    /// </summary>
    public class BeautyShopPopup : IControl
    {
        public NBeautyShopPopup.ConfirmPopup ConfirmPopup;
        public NBeautyShopPopup.RandomConfirmPopup RandomConfirmPopup;
        public NBeautyShopPopup.RandomInfoPopup RandomInfoPopup;
        public NBeautyShopPopup.SuccessPopup SuccessPopup;
        public NBeautyShopPopup.FailPopup FailPopup;
        public NBeautyShopPopup.CouponConfirmPopup CouponConfirmPopup;

        /// <summary>
        /// Hides every inner popup; the caller then shows the one it needs.
        /// </summary>
        public void Initialize()
        {
            ConfirmPopup.gameObject.SetActive(false);
            RandomConfirmPopup.gameObject.SetActive(false);
            RandomInfoPopup.gameObject.SetActive(false);
            SuccessPopup.gameObject.SetActive(false);
            FailPopup.gameObject.SetActive(false);
            CouponConfirmPopup.gameObject.SetActive(false);
        }

        public override void SetBackButton()
        {
            // Each inner popup pushes its own button when it opens.
        }
    }
}
