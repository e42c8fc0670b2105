/*
 * Holds a popup showing an item name and price, with confirm and cancel buttons. Cancel is
 * registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class DisassemblePopup : IControl
    {
        public CUIText ItemName;

        public CUIText Price;

        public CUIButton Btn_Confirm;

        public CUIButton Btn_Cancel;

        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Cancel);
        }
    }
}
