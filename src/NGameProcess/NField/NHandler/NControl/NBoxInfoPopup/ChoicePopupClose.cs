/*
 * Release on the choice popup close control hides the choice popup and shows the info popup again,
 * going back to the step before choosing. Other events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ChoicePopupClose : NBase.NObject.IHandler
	{
        //+ Construct
		public ChoicePopupClose()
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
			NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.Disable();
            NGameProcess.NField.NFunction.BoxInfoPopup.InfoPopup.Enable();
		}
	}
}
