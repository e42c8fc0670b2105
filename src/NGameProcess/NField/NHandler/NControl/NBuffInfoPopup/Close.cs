namespace NGameProcess.NField.NHandler.NControl.NBuffInfoPopup
{
	//- Class
	public class Close : NBase.NObject.IHandler
	{
        //+ Construct
		public Close()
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
			// Closing is left to the buff info function.
			NGameProcess.NField.NFunction.BuffInfoPopup.Close();
		}
	}
}
