/*
 * Handles the stamp window's change button. Unless the button's Basic object is active, it reopens
 * the item-select list for the same stamp number, then unloads the stamp window and clears the
 * field.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NUse
{
	public class Change : NBase.NObject.IHandler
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
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			if (instance.PotentialStamp.Control.ChangeButton.Basic.activeSelf)
			{
				return;
			}

			NGameProcess.NField.NFunction.PotentialStamp.OpenItemSelect(instance.PotentialStamp.stampItemNo);

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStamp>.Unload(instance.PotentialStamp);
			instance.PotentialStamp = null;
		}
	}
}
