namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class InfoPopupClose : NBase.NObject.IHandler
	{
        //+ Construct
		public InfoPopupClose()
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
			// Closes the whole box info popup, including any sub-popups it opened.
			NGameProcess.NField.NFunction.BoxInfoPopup.Close();
		}
	}
}
