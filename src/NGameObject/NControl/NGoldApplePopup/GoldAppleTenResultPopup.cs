using UIBase.NComponent;

namespace NGameObject.NControl.NGoldApplePopup
{
    /// <summary>
    /// The result view of the gold-apple popup for ten draws; GoldApplePopup shows one view at a time.
    /// </summary>
    public class GoldAppleTenResultPopup : UnityEngine.MonoBehaviour
    {
        public CUIButton BtnClose;
        public CUIButton BtnRepurchase;
        public CUIText TextItems;
        public CUIButton[] BtnItemInfo;
    }
}
