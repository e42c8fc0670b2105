namespace NGameProcess.NField.NHandler.NControl.NCombinedDuty
{
	/// <summary>
	/// A duty row's navigation button: the way to the duty's world, from the row in Temp.Key.
	/// </summary>
	public class Navigation : NBase.NObject.IHandler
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
			NGameProcess.NField.NFunction.Navigation.OpenInCombinedDuty();
		}
	}
}
