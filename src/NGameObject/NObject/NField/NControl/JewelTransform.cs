/*
 * Holds three material items for a jewel transform, each paired with its bag slot. It also keeps
 * stack counts keyed by uint and exposes the transform control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelTransform : AObjectControl
	{
		public Logic.NFeature.Item MaterialSlot1Item;
		public Logic.NFeature.Item MaterialSlot2Item;
		public Logic.NFeature.Item MaterialSlot3Item;
		public  NGameObject.NControl.NTransactionSet.BagSlot   Material1ItemBagSlot;
		public  NGameObject.NControl.NTransactionSet.BagSlot   Material2ItemBagSlot;
		public  NGameObject.NControl.NTransactionSet.BagSlot   Material3ItemBagSlot;

		/// <summary>
		/// StackCount and itemNo both start at zero in a new entry.
		/// </summary>
		public class JewelTransformStackCount
		{
			public int StackCount = 0;
			public ulong itemNo = 0;
		}
		
		/// <summary>
		/// Not initialized here, so it stays null until a dictionary is assigned.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<uint, JewelTransformStackCount> DicJewelTransformStackCount;

		/// <summary>
		/// Typed as NGameObject.NControl.JewelTrasnform; the as cast returns null for any other
		/// control type.
		/// </summary>
		public NGameObject.NControl.JewelTrasnform Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelTrasnform; }
		}
	}
}
