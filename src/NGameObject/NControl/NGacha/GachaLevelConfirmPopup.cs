/*
 * Control for the gacha level confirmation popup with show, purchase and close buttons; its close
 * button goes onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NGacha
{
	public class GachaLevelConfirmPopup : IControl
	{
		public CUIText LevelGroup;
		public CUIText UserLevel;
		public CUIButton ButtonShowGacha;
		public CUIButton ButtonPurchaseGacha;
		public CUIButton ButtonShowGachaFit;
		public CUIButton ButtonClose;

	    public override void SetBackButton()
	    {
		   StackBackButton.Push ( ButtonClose );
	    }

	}
}
