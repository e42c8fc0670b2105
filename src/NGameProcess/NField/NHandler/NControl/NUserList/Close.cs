/*
 * Closes the user list window when its button is released. It unloads the window's resource,
 * clears the field's reference and the friend menu's new mark, and enables the menu again when
 * CheckMemory allows it.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
	public class Close : IHandler
	{
		public void OnDown()
		{
		}
		public void OnLongDown()
		{
		}
		public void OnHover()
		{
		}
		public void OnUp()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			field.UserList.Control.Close();
			Loader<global::NGameObject.NObject.NField.NControl.UserList>.Unload(field.UserList);
			// Setting the reference to null after Unload marks the list as gone. The other
			// handlers here read Field.UserList.Control directly.
			field.UserList = null;
			NGameProcess.NField.NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Friend, false);
			if (NGameProcess.NField.NFunction.NUI.Menu.CheckMemory())
			{
				NGameProcess.NField.NFunction.NUI.Menu.Enable();
			}
		}
	}
}
