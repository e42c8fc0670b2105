using UIBase.NComponent;

namespace NGameObject.NControl.NTransactionSet
{
    /// <summary>
    /// Jewel group of the equipment screen: one page of jewel slots, the focused page and slot
    /// (-1: none) and the buttons that change pages or open jewel transform and combine.
    /// </summary>
    public class Jewel : UnityEngine.MonoBehaviour
    {
        public NSelectUser.JewelInfo JewelInfo;
        public CUIButton Jewel_Trans;
        public CUIButton Jewel_Combine;
        public CUIButton MovePage_Left;
        public CUIButton MovePage_Right;

        public int FocusPage;
        public int FocusSlot = -1;
    }
}
