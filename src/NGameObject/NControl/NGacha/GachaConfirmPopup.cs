/*
 * Control for the gacha purchase confirmation popup, whose cancel button is pushed onto
 * StackBackButton.
 */
using UIBase.NComponent;
using Logic.NFeature;

namespace NGameObject.NControl.NGacha
{
    public class GachaConfirmPopup : IControl
    {
        public CUIText Desc;
        public CUIText Cristal;
        public CUIButton ButtonConfirm;
        public CUIButton ButtonCancel;

        public CUISprite CouponSprite;
        public UnityEngine.GameObject CristalSprite;
	    public override void SetBackButton()
	    {
		   StackBackButton.Push ( ButtonCancel );
	    }

    }
}
