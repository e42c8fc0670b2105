/*
 * Exposes the pet equip replace popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPetEquipReplacePopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPetEquipReplacePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPetEquipReplacePopup;
			}
		}

		public Info Info;
	}
}
