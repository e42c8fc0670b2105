using UIBase.NComponent;

namespace NGameObject.NControl.NGoldApplePopup
{
    /// <summary>
    /// The main view of the gold-apple popup; GoldApplePopup shows one view at a time.
    /// </summary>
    public class GoldAppleMainPopup : UnityEngine.MonoBehaviour
    {
        public CUIButton BtnClose;
        public CUIButton BtnRateInfo;
        public CUIButton BtnConfirm;
    }
}
