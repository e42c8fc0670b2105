/*
 * Release on the submit control of the chair message fail popup unloads that popup and clears its
 * reference; other events do nothing.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NChairMessageFailPopup
{
	//- Class
	public class Submit : NBase.NObject.IHandler
	{
        //+ Construct
		public Submit()
		{
            // Null Object
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null Object
		}
		public void OnLongDown()
		{
			// Null Object
		}
		public void OnHover()
		{
			// Null Object
		}
		public void OnUp()
		{
			NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            // If the popup is already closed there is nothing to unload, so repeated presses are
            // ignored.
            if (control.ChairMessageFailPopup == null)
            {
                return;
            }
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChairMessageFailPopup>.Unload(control.ChairMessageFailPopup);
            control.ChairMessageFailPopup = null;
		}
	}
}
