/*
 * Holds the state of the combined package popup: a typed accessor to its UI control, the vertical
 * tab item currently selected, a control and close button waiting to be attached, and a flag for
 * the first open. This class only stores these values and reads them back; it does not act on
 * them.
 */
using NGameObject.NPurchase;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    public class CombinedPackagePopup : AObjectControl
    {
        private NGameObject.NControl.NCombinedPackagePopup.CombinedPackagePopupVerticalTabItem selectedTab;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public CombinedPackagePopup()
        {

        }
        /// <summary>
        /// CombinedPackagePopup.cs
        /// </summary>
        public NGameObject.NControl.CombinedPackagePopup Control
        {
            get
            {
                // The as cast gives null when the base control is missing or is not a
                // CombinedPackagePopup control, so callers must check for null before use.
                return base.GetControl() as NGameObject.NControl.CombinedPackagePopup;
            }
        }
        /// <summary>
        /// 선택된 탭
        /// </summary>
        public NGameObject.NControl.NCombinedPackagePopup.CombinedPackagePopupVerticalTabItem SelectedTab
        {
            get
            {
                return this.selectedTab;
            }
            set
            {
                this.selectedTab = value;
            }
        }
        public NGameObject.NControl.IControl WaitAttachControl
        {
            get;
            set;
        }
        public UIBase.NComponent.CUIButton WaitAttachCloseButton
        {
            get;
            set;
        }
        public bool InitializeOpen
        {
            get;
            set;
        }
    }
}
