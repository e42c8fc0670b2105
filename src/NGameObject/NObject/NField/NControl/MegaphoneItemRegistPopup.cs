/*
 * Tracks the chosen tab, the selected index, an item count and a bag tab code for the megaphone
 * item registration popup. It also keeps a map from int keys to slot entries, each describing one
 * item.
 */
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NItem;
using Object = System.Object;

namespace NGameObject.NObject.NField.NControl
{
	public class MegaphoneItemRegistPopup : AObjectControl
	{
        /// <summary>
        /// Static and shared by all instances; selectTab and every new Slot also start on Equip.
        /// </summary>
        public static readonly NGameObject.NControl.MegaphoneItemRegistPopup.ETab defaultTab = NGameObject.NControl.MegaphoneItemRegistPopup.ETab.Equip;
		public int SelectedItemIndex = 0;
		public int TabIeItemCount = 0;
		/// <summary>
		/// Null at the start.
		/// </summary>
		public string SelectedBagTabCode = null;
		public NGameObject.NControl.MegaphoneItemRegistPopup.ETab selectTab = NGameObject.NControl.MegaphoneItemRegistPopup.ETab.Equip;

		/// <summary>
		/// Per-slot record: item number, stack count, expiry, flyweight and logic item, with
		/// slotType defaulting to Equip.
		/// </summary>
		public class Slot
		{
			public ulong ItemNo { get; set; }
			public int StackCount { get; set; }
			public bool IsExpired { get; set; }
			public Item.BinaryFlyweight Flyweight { get; set; }
			public Logic.NFeature.Item LogicItem { get; set; }
			public NGameObject.NControl.MegaphoneItemRegistPopup.ETab slotType = NGameObject.NControl.MegaphoneItemRegistPopup.ETab.Equip;
		}

		/// <summary>
		/// Starts empty. The setter can replace the whole map, including with null, so any earlier
		/// reference to DicSlot may no longer be current.
		/// </summary>
		private Dictionary<int, Slot> dicSlot= new Dictionary<int, Slot>();
		public Dictionary<int, Slot> DicSlot
		{
			get { return this.dicSlot; }
            set { this.dicSlot = value; }
		}

		public NGameObject.NControl.MegaphoneItemRegistPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.MegaphoneItemRegistPopup; }
		}
	}
}
