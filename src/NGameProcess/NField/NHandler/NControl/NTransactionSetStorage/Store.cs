namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	using EStorageMode = NGameObject.NObject.NField.NControl.Storage.EStorageMode;

	/// <summary>
	/// Store button: the storage switches to store mode (bag side active) with an empty selection.
	/// </summary>
	public class Store : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.Storage.ClearSelectList();
			NGameProcess.NField.NFunction.Storage.ChangeMode(EStorageMode.Store);
		}
	}
}
