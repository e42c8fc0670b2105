using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Asks before the star force field warp.
    /// </summary>
    public class StarForceFieldWarpConfirmPopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
