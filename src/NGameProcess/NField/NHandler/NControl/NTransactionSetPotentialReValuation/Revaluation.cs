namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation
{
	/// <summary>
	/// Cube use button: runs the checks and opens the confirm popup (or the fail popup).
	/// </summary>
	public class Revaluation : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.ConfirmPopup.Open();
		}
	}

	/// <summary>
	/// Cube change button: opens the cube list again with no cube chosen.
	/// </summary>
	public class ChagenCube : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.CubeSelecctPopup.Open();
		}
	}

	/// <summary>
	/// Close button: unloads the whole re-valuation window.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.ConfirmPopup.Close();
		}
	}
}
