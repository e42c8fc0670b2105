namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationPopup
{
	/// <summary>
	/// Confirm: sends the re-valuation with the chosen cube and closes the question.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.ConfirmPopup.Confirm();
			NGameProcess.NField.NFunction.PotentialRetry.ConfirmPopup.Cancel();
		}
	}

	/// <summary>
	/// Cancel: closes the question.
	/// </summary>
	public class Cancel : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.ConfirmPopup.Cancel();
		}
	}
}
