using UIBase.NComponent;

namespace NGameObject.NControl.NGoldApplePopup
{
    /// <summary>
    /// The purchase confirmation view of the gold-apple popup; GoldApplePopup shows one view at a time.
    /// </summary>
    public class GoldAppleConfirmPopup : UnityEngine.MonoBehaviour
    {
        public CUIButton BtnClose;
        public CUIButton BtnPurchase;
    }
}
