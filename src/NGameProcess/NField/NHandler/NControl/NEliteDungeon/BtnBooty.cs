/*
 * Opens the booty popup for the dungeon card currently selected in the elite dungeon list, passing
 * that card's flyweight.
 */
namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class BtnBooty : NBase.NObject.IHandler
	{
		public BtnBooty(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon dataField = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			// The selected card is looked up by the control's CurrentListItemIndex.
			NGameObject.NControl.NEliteDungeon.DungeonInfo selectItem = dataField.GetListItem(dataField.CurrentListItemIndex);

			NGameObject.NObject.NField.NControl.EliteDungeonBootyPopup.Open(selectItem.Flyweight);
		}
	}
}
