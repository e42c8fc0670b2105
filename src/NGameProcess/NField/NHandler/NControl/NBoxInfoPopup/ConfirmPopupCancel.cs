namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ConfirmPopupCancel : NBase.NObject.IHandler
	{
        //+ Construct
		public ConfirmPopupCancel()
		{
            // Null Process
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null
		}
		public void OnLongDown()
		{
			// Null
		}
		public void OnHover()
		{
			// Null
		}
		public void OnUp()
		{
			// Hides the confirm popup and leaves the box popup open.
			NGameProcess.NField.NFunction.BoxInfoPopup.ConfirmPopup.Disable();
		}
	}
}
