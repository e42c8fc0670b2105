/*
 * Exposes the sub-equip popup's control, cast from GetControl(), and holds the item it focuses on,
 * which callers set through FocusItem.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using Logic;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
	public class BagSubEquipPopup : AObjectControl
	{
		public BagSubEquipPopup()
		{
		}

		public NGameObject.NControl.BagSubEquipPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.BagSubEquipPopup;
			}
		}
		public Item FocusItem { get; set; }
	}
}
