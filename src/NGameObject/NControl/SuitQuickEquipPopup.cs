using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Quick equip list with a close button.
    /// </summary>
    public class SuitQuickEquipPopup : IControl
    {
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
