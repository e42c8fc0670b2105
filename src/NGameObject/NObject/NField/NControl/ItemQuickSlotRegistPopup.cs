/*
 * Exposes the quick slot register popup control, with the target item flyweight and an edit-mode
 * flag that starts false.
 */
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NItem;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemQuickSlotRegistPopup : AObjectControl
	{
		public NGameObject.NControl.ItemQuickSlotRegistPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemQuickSlotRegistPopup;
			}
		}

		public Item.BinaryFlyweight Target;
		public bool IsEditMode = false;
	}
}
