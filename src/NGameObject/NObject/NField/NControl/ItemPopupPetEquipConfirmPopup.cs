/*
 * Exposes the pet equip confirm popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPetEquipConfirmPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPetEquipConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPetEquipConfirmPopup;
			}
		}

		public Info Info;
	}
}
