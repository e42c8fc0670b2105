/*
 * Dismisses the elite exit popup by unloading it through the UI loader and clearing the field's
 * reference to it. Nothing is sent to the server.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteExitPopup
{
	public class BtnCancel : NBase.NObject.IHandler
	{
		public BtnCancel() {}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<EliteExitPopup>.Unload(field.EliteExitPopup);
			field.EliteExitPopup = null;
		}
	}
}
