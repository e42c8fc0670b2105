namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class FailPopupConfirm : NBase.NObject.IHandler
	{
        //+ Construct
		public FailPopupConfirm()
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
            // After the fail message, the whole box popup closes.
            NGameProcess.NField.NFunction.BoxInfoPopup.Close();
        }
	}
}
