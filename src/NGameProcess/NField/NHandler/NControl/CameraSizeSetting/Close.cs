/*
 * Handles release on the camera size settings close control. It reads the pending value from the
 * settings control and unloads that control. It then stores the value as cell Default_Option_2 in
 * the Option config table, saves, and restores camera depth and the main interface. The other
 * three input events do nothing.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.CameraSizeSetting
{
	//- Class
	public class Close : NBase.NObject.IHandler
	{
        //+ Construct
		public Close()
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
			int value;
            NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
			// Read before unloading, because the control reference is cleared right after.
			value = (int)control.CameraSizeSetting.Control.tmpDefault_Option_2;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CameraSizeSetting>.Unload(control.CameraSizeSetting);
            control.CameraSizeSetting = null;
            NBase.NFileCache.NFeature.Table table;
            table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
			NBase.NFileCache.NFunction.Config.SetCell(table, "Default_Option_2", new NBase.NFileCache.NFeature.Cell("Value", value.ToString()));
            NBase.NFileCache.NFunction.Saver.Save(true);
			NGameObject.NObject.Static.Instance.Field.Camera.ChangeCameraDepth(true);
            control.MainInterface.Control.gameObject.SetActive(true);
		}
	}
}
