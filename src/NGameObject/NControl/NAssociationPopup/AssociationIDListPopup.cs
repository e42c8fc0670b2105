/*
 * Popup listing IDs in a CUIListNew, with confirm and close buttons; SetBackButton pushes
 * ButtonClose onto the back-button stack.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NAssociationPopup
{
    public class AssociationIDListPopup : IControl
    {
        public CUIButton        ButtonClose;
        public CUIButton        ButtonConfirm;
        public CUIListNew       UIList;

        public override void SetBackButton()
        {
            StackBackButton.Push(ButtonClose);
        }
    }
}
