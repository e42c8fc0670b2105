/*
 * On release, unloads the mailbox through the loader and sets the field's MailBox to null. It then
 * re-enables the menu only when Menu.CheckMemory returns true.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Menu = NGameProcess.NField.NFunction.NUI.Menu;
namespace NGameProcess.NField.NHandler.NControl.NMail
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
			var field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.MailBox>.Unload(field.MailBox);
			// After Unload, the field reference is cleared so that code checking field.MailBox
			// sees no open mailbox.
			field.MailBox = null;

            if (Menu.CheckMemory())
                Menu.Enable();
		}
	}
}
