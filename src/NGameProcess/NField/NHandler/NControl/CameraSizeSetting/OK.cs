/*
 * On release, unloads the camera size settings control and clears its reference, then restores
 * camera depth and shows the main interface again. Unlike the close handler, nothing is written to
 * the config. The other input events do nothing.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.CameraSizeSetting
{
	//- Class
	public class OK : NBase.NObject.IHandler
	{
        //+ Construct
		public OK()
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
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CameraSizeSetting>.Unload(control.CameraSizeSetting);
            control.CameraSizeSetting = null;
            NGameObject.NObject.Static.Instance.Field.Camera.ChangeCameraDepth(true);
            control.MainInterface.Control.gameObject.SetActive(true);
		}
	}
}
