/*
 * Close button of the CombinedDuty popup; only releasing it acts, calling CombinedDuty.Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NCombinedDuty
{
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.CombinedDuty.Close();
		}
	}
}
