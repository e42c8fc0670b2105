/*
 * Switches the upgrade popup to the ToadHammer tab for the selected item, but only when the item
 * is not sealed, its Equip.Count is at least 1, and it has already been valued. Each failed check
 * shows its own notice and leaves the current tab unchanged.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
	using NGameObject.NControl;
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using NGameProcess.NField.NFunction.NUI;
	using Logic.NFeature;

	public class ButtonToadHammerTab
		: NBase.NObject.IHandler
	{
		public ButtonToadHammerTab() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Item selectedItem = NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectedItem;
			if (selectedItem.Equip.IsSealed == true)
			{
				SystemMessage.Notify("ItemPopup_Upgrade_StarforceUpgrade_Can_Not_Open");
				return;
			}

            // The check fails with a count of 0 or below, or with an unvalued item.
            if (1 > selectedItem.Equip.Count || false == selectedItem.Equip.GetValued())
            {
                SystemMessage.Notify("ItemPopup_Upgrade_ToadHammer_Can_Not_Open");
                return;
            }

            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectMenuTab(ItemPopupUpgradePopup.ETab.ToadHammer);
		}
	}
}
