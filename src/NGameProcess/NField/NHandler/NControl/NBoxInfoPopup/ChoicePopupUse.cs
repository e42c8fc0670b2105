/*
 * Moves from choosing to confirming. If the choice condition fails, a message is shown; otherwise
 * the confirm popup opens with the needed space.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ChoicePopupUse : NBase.NObject.IHandler
	{
        //+ Construct
		public ChoicePopupUse()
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
			bool choice = NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.IsUseCondition();
            if (!choice)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("BoxInfoPopup_ExistNotChoiceItem");
                return;
            }
            int needSpaceSize;
            int restSpaceSize;
            // The enough-space result is not used here; ConfirmPopupConfirm checks it again when
            // the player confirms.
            NGameProcess.NField.NFunction.BoxInfoPopup.IsEnoughSpace(out needSpaceSize, out restSpaceSize);
            NGameProcess.NField.NFunction.BoxInfoPopup.ConfirmPopup.Enable(needSpaceSize);
		}
	}
}
