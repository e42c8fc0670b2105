/*
 * Release on the cancel control of the choice confirm popup disables that popup through
 * BoxInfoPopup.ChoiceConfirmPopup; other input events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ChoiceConfirmPopupCancel : NBase.NObject.IHandler
	{
        //+ Construct
		public ChoiceConfirmPopupCancel()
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
			NGameProcess.NField.NFunction.BoxInfoPopup.ChoiceConfirmPopup.Disable();
		}
	}
}
