/*
 * Control for the popup about lacking cristal; its cancel button goes onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NGacha
{
    public class GachaLackCristalPopup : IControl
    {
        public CUIButton ButtonConfirm;
        public CUIButton ButtonCancel;

	    public override void SetBackButton()
	    {
		    StackBackButton.Push ( ButtonCancel );
	    }
    } 
}
