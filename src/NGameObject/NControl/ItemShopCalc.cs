/*
 * Keeps the item and count for a stack-quantity popup. Open shows the popup with the count
 * starting at the maximum and writes that count to Text_StackCount. Close clears the item and
 * counts and disables the control.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
	using System.Collections.Generic;
	using Logic;

	public class ItemShopCalc : IControl
	{
		public CUIText Text_StackCount;
		public CUIButton Btn_Cancel;
		public CUIButton Btn_Confirm;
		public CUIButton Btn_Del;
		public CUIButton Btn_Max;
		public List<CUIButton> NumberList;

		public Logic.NFeature.Item StackItem { get; set; }
		public string StackCountText { get; set; }
		public int StackCount { get; set; }
		public int MaxStackCount { get; set; }

		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Cancel);
		}

		public void Open( Logic.NFeature.Item item, int maxStackCount )
		{
			Enable(false);

			StackItem		= item;
			// The count starts at the maximum: opening with 20 sets StackCount to 20 and displays
			// "20".
			StackCount		= maxStackCount;
			StackCountText	= StackCount.ToString();
			MaxStackCount	= maxStackCount;

			Text_StackCount.SetText(StackCountText, false);
		}

		public void Close()
		{
			// StackCountText is not cleared here and keeps its last value until the next Open.
			StackItem		= null;
			StackCount		= 0;
			MaxStackCount	= 0;

			Disable();
		}
	}
}
