using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Star force field warp list with a close button.
    /// </summary>
    public class StarForceFieldWarpPopup : IControl
    {
        public CUIButton CloseButton;
        public CUIListNew FieldList;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
