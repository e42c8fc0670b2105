using NGameObject.NControl.NStepUpgradePopup;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Step upgrade popup in three steps (choose the equipment, confirm, result); only one step is
    /// visible at a time.
    /// </summary>
    public class StepUpgradePopup : IControl
    {
        public enum Type
        {
            SelectItem,
            Confirm,
            Result
        }

        public CUIButton AllCloseButton;
        public StepUpgradeSelectItemPopup StepUpgradeSelectItemPopup;
        public StepUpgradeConfirmPopup StepUpgradeConfirmPopup;
        public StepUpgradeResultPopup StepUpgradeResultPopup;

        /// <summary>
        /// Each step pushes its own close button.
        /// </summary>
        public override void SetBackButton()
        {
        }

        public void PopupEnable(Type type)
        {
            StepUpgradeSelectItemPopup.gameObject.SetActive(Type.SelectItem == type);
            StepUpgradeConfirmPopup.gameObject.SetActive(Type.Confirm == type);
            StepUpgradeResultPopup.gameObject.SetActive(Type.Result == type);
        }
    }
}
