namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	using ETab = NGameObject.NControl.NTransactionSet.Storage.ETab;

	/// <summary>
	/// Storage tab pressed: the list is sorted with the tab's package first and redrawn. The tab
	/// index comes from the pressed button's return key.
	/// </summary>
	public class SelectTab : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			ETab tab = (ETab)(int)UIBase.NComponent.Static.Instance.Temp.Key;
			// The tab's name is the code of its package.
			Logic.NTable.NFlyweight.NItem.Package.Flyweight package = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tab.ToString()) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;

			NGameObject.NObject.Static.Instance.Field.Storage.Control.storage.Tab.Change((int)tab);
			NGameProcess.NField.NFunction.Storage.SortPackage(package.Index.Value);
			NGameProcess.NField.NFunction.Storage.UpdateList();
		}
	}
}
