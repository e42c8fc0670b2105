namespace NGameProcess.NField.NHandler.NControl.NSetItemVehiclePopup
{
	/// <summary>
	/// Closes the set item vehicle popup; bound to both its close and its confirm button.
	/// </summary>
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
			NGameProcess.NField.NFunction.NSetItemVehiclePopup.Common.Close();
		}
	}
}
