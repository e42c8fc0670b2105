/*
 * Keeps the item being used, its target item, and a copy of the target's dynamic options taken
 * when the target is set.
 */
using NGameObject.NControl;
using System.Collections.Generic;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
	public class InocentItemPopup : AObjectControl
	{
		public Logic.NFeature.Item useItem;
		public Logic.NFeature.Item targetItem;

		public Dictionary<short, int> PrevDynamicOptionTree = new Dictionary<short, int>();

		public NGameObject.NControl.InocentItemPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.InocentItemPopup;
			}
		}

		/// <summary>
		/// The old copy is cleared first, so options from an earlier target never mix in. The copy
		/// holds the option values as they were when this method was called.
		/// </summary>
		public void setTargetItem(Logic.NFeature.Item targetitem)
		{
			PrevDynamicOptionTree.Clear();
			targetItem = targetitem;
			foreach (KeyValuePair<short, int> dynamicOption in targetItem.Equip.DynamicOptionTree)
			{
				short optkey = dynamicOption.Key;
				int optValue = dynamicOption.Value;
				PrevDynamicOptionTree.Add(optkey, optValue);
			}
		}
	}
}
