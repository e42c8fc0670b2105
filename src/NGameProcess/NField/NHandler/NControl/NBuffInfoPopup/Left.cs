/*
 * Release on the left arrow of the buff info popup asks ChangePage for the previous page, provided
 * the popup and its control exist.
 */
namespace NGameProcess.NField.NHandler.NControl.NBuffInfoPopup
{
	//- Class
	public class Left : NBase.NObject.IHandler
	{
        //+ Construct
		public Left()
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
			NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            if (null == control.BuffInfoPopup || null == control.BuffInfoPopup.Control)
            {
                return;
            }
            // No bounds are applied here: page 3 asks for 2, and page 0 asks for -1.
            int value = control.BuffInfoPopup.Control.SlotContainer.CurrentPage - 1;
            NGameProcess.NField.NFunction.BuffInfoPopup.ChangePage(value);
		}
	}
}
