using UIBase.NComponent;

namespace NGameObject.NControl.NGoldApplePopup
{
    /// <summary>
    /// The result view of the gold-apple popup for a single draw; GoldApplePopup shows one view at a time.
    /// </summary>
    public class GoldAppleOneResultPopup : UnityEngine.MonoBehaviour
    {
        public CUIButton BtnClose;
        public CUIButton BtnRepurchase;
        public CUIText TextItem;
        public CUIButton BtnItemInfo;
    }
}
