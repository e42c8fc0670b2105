/*
 * Closes the elite dungeon window: it empties the dungeon list, unloads the control through the UI
 * loader and clears the field's reference.
 */
namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class Close : NBase.NObject.IHandler
	{
		public Close(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon eliteDungeonControl = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			// The list items are removed before the control is unloaded.
			eliteDungeonControl.DungeonList.RemoveAll();

			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
			NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeon>.Unload(objectField.EliteDungeon);
			// Clearing the field's reference after the unload leaves it holding no reference to
			// the unloaded control.
			objectField.EliteDungeon = null;
		}
	}
}
