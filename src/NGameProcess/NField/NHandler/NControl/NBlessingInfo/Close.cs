/*
 * Release on the blessing info close control calls BlessingInfo.Close; the other input events do
 * nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBlessingInfo
{
	//- Class
	public class Close : NBase.NObject.IHandler
	{
        //+ Construct
		public Close()
		{
            // Null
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
			NGameProcess.NField.NFunction.BlessingInfo.Close();
		}
	}
}
