/*
 * Widgets of the monthly package popup: a background texture, an array of package layouts and a
 * close button, which SetBackButton pushes onto the back-button stack.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight;
using NGameObject.NControl.NMonthlyPackagePopup;

namespace NGameObject.NControl
{
    public class MonthlyPackagePopup : IControl
    {
	
		public CUITexture							Background;
		public CUIButton							CloseButton;
		public MonthlyPackagePopupLayout[]			LayoutArray;
		
		public override void SetBackButton()
		{
			StackBackButton.Push( CloseButton );
		}

	}
}
