/*
 * Final step for choice boxes. It asserts that the target box uses choice and marks that a success
 * popup should follow. It then sends the open request with the item number and the picked entries.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ChoiceConfirmPopupConfirm : NBase.NObject.IHandler
	{
        //+ Construct
		public ChoiceConfirmPopupConfirm()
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
            bool choice = true;
            Logic.NFeature.Item item = NGameProcess.NField.NFunction.BoxInfoPopup.GetTargetItem();
            Swift.Infra.Trace.Assert(choice == item.Base.Flyweight.Box.UseChoice);
            NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            control.BoxInfoPopup.UseSuccessPopup = true;
			// ChoiceTree maps each list order to the chosen package item index.
			Logic.NPerform.NGame.NItem.QA_OpenBoxChoice.Send(item.Base.ItemNo, control.BoxInfoPopup.ChoiceTree);
		}
	}
}
