using System;

namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class InfoPopupDrop : NBase.NObject.IHandler
	{
        //+ Construct
		public InfoPopupDrop()
		{
            // Null Object
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null Object
		}
		public void OnLongDown()
		{
			// Null Object
		}
		public void OnHover()
		{
			// Null Object
		}
		public void OnUp()
		{
            // Opens the drop popup for the box popup's current item.
            NGameProcess.NField.NFunction.BoxInfoPopup.OpenDropPopup();
		}
	}
}
