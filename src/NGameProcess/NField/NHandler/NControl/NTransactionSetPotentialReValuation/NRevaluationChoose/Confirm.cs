namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationChoose
{
	/// <summary>
	/// Close: asks whether to leave without choosing the new options.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.NotChoosePopup.Open();
		}
	}

	/// <summary>
	/// Old options marked as the choice.
	/// </summary>
	public class ConfirmOld : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.RetryChoosePopup.SelectOld();
		}
	}

	/// <summary>
	/// New options marked as the choice.
	/// </summary>
	public class ConfirmNew : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.RetryChoosePopup.SelectNew();
		}
	}

	/// <summary>
	/// Confirm: the marked options are kept.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.RetryChoosePopup.Confirm();
		}
	}
}
