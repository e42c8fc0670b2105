namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	using EStorageMode = NGameObject.NObject.NField.NControl.Storage.EStorageMode;

	/// <summary>
	/// Withdraw button: the storage switches to withdraw mode (storage side active) with an empty
	/// selection.
	/// </summary>
	public class Withdraw : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.Storage.ClearSelectList();
			NGameProcess.NField.NFunction.Storage.ChangeMode(EStorageMode.Withdraw);
		}
	}
}
