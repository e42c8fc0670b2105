/*
 * Handles a tap on one slot of the cube select popup, identified by the slot index given at
 * construction. A slot whose Shadow object is active is refused with a notice. Otherwise the
 * handler shows the cube's name, icon and required count, and colours the count red when the stack
 * is short. It stores the shortfall, name, cube item and its flyweight index on the re-valuation
 * popup state that Revaluation later validates. Finally it hides the select popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NCubeSelectPopup
{
	using NGameObject.NControl.NItemPopupPotentialReValuationPopup;
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NUI;
	using ClientLogic.Table.NFlyweight.NItem;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using System;

	public class SelectSlot
		: NBase.NObject.IHandler
	{
		/// <summary>
		/// SlotIndex is an index into cubeSelect.listSlot and is fixed for the handler's lifetime.
		/// </summary>
		private int	SlotIndex;

		public	SelectSlot(int slotIndex) { this.SlotIndex = slotIndex; }

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.ItemPopupPotentialReValuationPopup control = field.ItemPopupPotentialReValuationPopup.Control;
			NGameObject.NControl.NPotentialValudationRetry.CubeSelectPopup cubeSelect = field.ItemPopupPotentialReValuationPopup.Control.CubeSelectPopup;
			NGameObject.NControl.NPotentialValudationRetry.CubeSelectPopup.Slot slot = cubeSelect.listSlot[this.SlotIndex];

			// An active Shadow marks a slot as unusable, and the handler returns before any
			// selection state changes.
			if (slot.Shadow.activeSelf == true)
			{
				SystemMessage.Notify("ItemPopup_Select_Unusable_Cube");
				return;
			}
			
			control.CubeName.Enable();
				
			int needCount = slot.NeedCount;
            int stackCount = slot.StackCount;
			
			// The cube item's flyweight is cast with "as" to the client table type, which supplies
			// the language key for the cube name.
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight cubeItemFlyweight = slot.cubeItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            String cubeName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(cubeItemFlyweight.Language);
            control.CubeName.SetText(TextColor.Gray + cubeName);

			Logic.NTable.NFlyweight.NPotential.Cube.BinaryFlyweight cubeFlyweight = slot.cubeItem.Base.Flyweight.Cube.Code;
			String iconName = cubeFlyweight.IconName;
			control.CubeIcon.SetSprite(iconName);

			control.NeedCubeCount = needCount;

			control.NeedCube.Enable();
			String needCubeCountText = needCount.ToString();
            // A negative lackCount means the cube stack is short. For example, a stack of 3 with 5
            // needed gives -2, the count is shown in red, and Revaluation later reports 2 missing.
            int lackCount = stackCount - needCount;
            field.ItemPopupPotentialReValuationPopup.lackCube = lackCount;
            
            if (lackCount < 0)
            {
                needCubeCountText = TextColor.Red + needCount;
            }
            else
            {
                needCubeCountText = TextColor.Gray + needCount;
            }

			control.NeedCube.SetText(needCubeCountText);
			control.CubeSelectDesc.Disable();

            field.ItemPopupPotentialReValuationPopup.CubeName = cubeName;
            
			field.ItemPopupPotentialReValuationPopup.CubeItem = slot.cubeItem;
            // CubeItemIndex is the item flyweight index. Revaluation compares it against the cube
            // codes the item's grade allows, and a value of 0 means nothing is selected.
            field.ItemPopupPotentialReValuationPopup.CubeItemIndex = slot.cubeItem.Base.Flyweight.Index;
			cubeSelect.gameObject.SetActive(false);
		}
	}
}
