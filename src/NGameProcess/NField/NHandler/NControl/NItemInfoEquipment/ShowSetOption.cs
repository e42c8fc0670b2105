/*
 * Toggles the visibility of the set item popup control it was built with on each release.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
	public class ShowSetOption : NBase.NObject.IHandler
	{
		// Constructor.
        private NGameObject.NControl.NItemInfoPopup.SetItemPopup control;

        public ShowSetOption(NGameObject.NControl.NItemInfoPopup.SetItemPopup control)
		{
            this.control = control;
		}
		// IHandler.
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
            // activeSelf is the object's own flag, so the toggle flips it even when a parent is
            // inactive.
            bool bActive = control.gameObject.activeSelf;
            control.gameObject.SetActive(!bActive);
		}
	}
}
