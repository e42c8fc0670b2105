/*
 * Control for the gacha failure popup; its only button is pushed onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NGacha
{
	public class GachaFailPopup : IControl
	{
		public CUIText Desc;
		public CUIButton ButtonConfirm;

        public override void SetBackButton()
        {
    	   StackBackButton.Push ( ButtonConfirm );
        }
	}
}
