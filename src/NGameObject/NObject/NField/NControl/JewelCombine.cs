/*
 * Holds a base item and two material items for jewel combining, each paired with the bag slot it
 * came from. It also keeps stack counts keyed by uint and exposes the combine control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelCombine : AObjectControl
	{
		public Logic.NFeature.Item BaseSlotItem;		
		public Logic.NFeature.Item MaterialSlot1Item;
		public Logic.NFeature.Item MaterialSlot2Item;
		public  NGameObject.NControl.NTransactionSet.BagSlot   BaseItemBagSlot;
		public  NGameObject.NControl.NTransactionSet.BagSlot   Material1ItemBagSlot;
		public  NGameObject.NControl.NTransactionSet.BagSlot   Material2ItemBagSlot;

		/// <summary>
		/// StackCount and itemNo both start at zero in a new entry.
		/// </summary>
		public class JewelCombineStackCount
		{
			public int StackCount = 0;
			public ulong itemNo = 0;
		}
		/// <summary>
		/// Not initialized here, so it is null until some code assigns a dictionary.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<uint, JewelCombineStackCount> DicJewelCombineStackCount;

		public NGameObject.NControl.JewelCombine Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelCombine; }
		}
	}
}
