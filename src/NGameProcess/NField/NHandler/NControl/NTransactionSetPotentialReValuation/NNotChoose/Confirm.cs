namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NNotChoose
{
	/// <summary>
	/// Confirm: keeps the old options and closes both popups.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.NotChoosePopup.Confirm();
		}
	}

	/// <summary>
	/// Cancel: back to the choice.
	/// </summary>
	public class Cancel : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.NotChoosePopup.Cancel();
		}
	}
}
