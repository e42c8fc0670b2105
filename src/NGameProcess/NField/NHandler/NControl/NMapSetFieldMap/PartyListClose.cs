/*
 * Hides the field map's party list on release by calling the popup's close method and then
 * deactivating the popup's game object.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class PartyListClose : IHandler
	{
		public PartyListClose()
		{
		}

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

			field.FieldMap.Control.PartyListPopup.close();
			field.FieldMap.Control.PartyListPopupObject.SetActive(false);
		}		
	}
}
