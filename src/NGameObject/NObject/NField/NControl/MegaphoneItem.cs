/*
 * Keeps a message, the focus item and one selected item for the megaphone-with-item control.
 */
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NObject.NField.NControl
{
	public class MegaphoneItem : AObjectControl
	{
		public string message = string.Empty;

		public Logic.NFeature.Item FocusItem;

		/// <summary>
		/// Describes the chosen item: number, stack count, flyweight, logic item and expiry.
		/// slotType defaults to the Equip tab.
		/// </summary>
		public class SelectItem
		{
			public ulong ItemNo { get; set; }
			public int StackCount { get; set; }
			public Item.BinaryFlyweight Flyweight { get; set; }
			public Logic.NFeature.Item LogicItem { get; set; }
			public bool IsExpired { get; set; }
			public NGameObject.NControl.MegaphoneItemRegistPopup.ETab slotType = NGameObject.NControl.MegaphoneItemRegistPopup.ETab.Equip;
		}

		/// <summary>
		/// Starts as an empty SelectItem; the setter can swap in a whole new selection, including
		/// null.
		/// </summary>
		private SelectItem selItem = new SelectItem();
		public SelectItem SelItem { get { return selItem; } set { selItem = value; } }

		public NGameObject.NControl.MegaphoneItem Control
		{
			get { return this.GetControl() as NGameObject.NControl.MegaphoneItem; }
		}
	}
}
