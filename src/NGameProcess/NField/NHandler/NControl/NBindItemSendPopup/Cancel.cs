using System;

namespace NGameProcess.NField.NHandler.NControl.NBindItemSendPopup
{
	//- Class
	public class Cancel : NBase.NObject.IHandler
	{
        //+ Construct
		public Cancel()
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
            // Closes only the send popup; the bind-item popup under it stays open.
            NGameProcess.NField.NFunction.BindItem.SendPopupClose();
		}
	}
}
