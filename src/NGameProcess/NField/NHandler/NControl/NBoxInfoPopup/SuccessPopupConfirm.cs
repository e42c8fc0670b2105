namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class SuccessPopupConfirm : NBase.NObject.IHandler
	{
        //+ Construct
		public SuccessPopupConfirm()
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
			// Closes the whole box popup once the success is seen.
			NGameProcess.NField.NFunction.BoxInfoPopup.Close();
		}
	}
}
