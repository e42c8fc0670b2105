/*
 * Exposes the multi-equip slot popup control, with the shared Info data it works from.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupMultiEquipSlotPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupMultiEquipSlotPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupMultiEquipSlotPopup;
			}
		}

		public Info Info;
	}
}
