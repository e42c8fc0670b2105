/*
 * Confirms opening a box. The confirm popup is hidden first and space is checked again; too little
 * space opens the fail popup with the remaining space. Plain boxes are opened right away with the
 * success popup flag set, while choice boxes go on to the choice confirm popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ConfirmPopupConfirm : NBase.NObject.IHandler
	{
        //+ Construct
		public ConfirmPopupConfirm()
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
            NGameProcess.NField.NFunction.BoxInfoPopup.ConfirmPopup.Disable();
            int needSpaceSize;
            int restSpaceSize;
            // The earlier handlers only passed the needed size along; this is the check that can
            // stop the open.
            bool enough = NGameProcess.NField.NFunction.BoxInfoPopup.IsEnoughSpace(out needSpaceSize, out restSpaceSize);
            if (!enough)
            {
                NGameProcess.NField.NFunction.BoxInfoPopup.FailPopup.Enable(restSpaceSize);
                return;
            }
            Logic.NFeature.Item item = NGameProcess.NField.NFunction.BoxInfoPopup.GetTargetItem();
            bool choice = item.Base.Flyweight.Box.UseChoice;
            if (!choice)
            {
                NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
                control.BoxInfoPopup.UseSuccessPopup = true;
                Logic.NPerform.NGame.NItem.QA_OpenBoxPackage.Send(item.Base.ItemNo);
            }
            else
            {
                NGameProcess.NField.NFunction.BoxInfoPopup.ChoiceConfirmPopup.Enable();
            }
        }
	}
}
