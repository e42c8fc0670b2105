using System;

namespace NGameProcess.NField.NHandler.NControl.NChairMessagePopup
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
			NGameProcess.NField.NFunction.ChairMessagePopup.Close();
            // The keyboard closes with the popup, so it does not stay on screen.
            NGameProcess.NStatic.Keyboard.Close();
        }
	}
}
