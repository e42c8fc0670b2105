namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	/// <summary>
	/// Withdrawal button: the same money pad as the deposit, for taking money out of the storage.
	/// </summary>
	public class WithdrawalMoney : DepositMoney
	{
		protected override NGameObject.NObject.NField.NControl.StoragePopup.EType Type
		{
			get { return NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdrawal; }
		}
	}
}
