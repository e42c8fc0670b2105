/*
 * Exposes the pet slot select popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPetSlotSelectPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPetSlotSelectPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPetSlotSelectPopup;
			}
		}

		public Info Info;
	}
}
