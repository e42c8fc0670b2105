/*
 * Starts using the box shown in the box info popup. Choice boxes swap the info popup for the
 * choice popup so entries can be picked. Other boxes go straight to the confirm popup with the
 * needed bag space.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class InfoPopupUse : NBase.NObject.IHandler
	{
        //+ Construct
		public InfoPopupUse()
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
			Logic.NFeature.Item item = NGameProcess.NField.NFunction.BoxInfoPopup.GetTargetItem();
            bool choice = item.Base.Flyweight.Box.UseChoice;
            if (choice)
            {
                NGameProcess.NField.NFunction.BoxInfoPopup.InfoPopup.Disable();
                NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.Enable();
            }
            else
            {
                int needSpaceSize;
                int restSpaceSize;
                // Only the needed size is used here; the space check that can stop the open is in
                // ConfirmPopupConfirm.
                NGameProcess.NField.NFunction.BoxInfoPopup.IsEnoughSpace(out needSpaceSize, out restSpaceSize);
                NGameProcess.NField.NFunction.BoxInfoPopup.ConfirmPopup.Enable(needSpaceSize);
            }
		}
	}
}
