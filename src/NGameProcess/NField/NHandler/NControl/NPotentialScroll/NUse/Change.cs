/*
 * Handles the scroll window's change button. Unless the button's Basic object is active, it
 * reopens the item-select list for the same scroll through OpenItemSelect, then unloads the scroll
 * window and clears the field.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialScroll.NUse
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
			if (instance.PotentialScroll.Control.ChangeButton.Basic.activeSelf)
			{
				return;
			}

			NGameProcess.NField.NFunction.PotentialScroll.OpenItemSelect(instance.PotentialScroll.ScrollItem);


			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScroll>.Unload(instance.PotentialScroll);
			instance.PotentialScroll = null;
		}
	}
}
