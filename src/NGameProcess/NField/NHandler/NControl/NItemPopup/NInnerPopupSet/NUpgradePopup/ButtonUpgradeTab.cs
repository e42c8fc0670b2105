/*
 * Switches the upgrade popup to the Upgrade tab, which is allowed only for items that are not
 * sealed. A sealed item gets a notice and the tab stays as it is.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
	using NGameObject.NControl;
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using NGameProcess.NField.NFunction.NUI;
	using Logic.NFeature;

	public class ButtonUpgradeTab
		: NBase.NObject.IHandler
	{
		public ButtonUpgradeTab() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Item selectedItem = NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectedItem;
			if (selectedItem.Equip.IsSealed == true)
			{
                SystemMessage.Notify("StarforceUpgrade_Can_Not_Open");
				return;
			}

			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectMenuTab(ItemPopupUpgradePopup.ETab.Upgrade);
		}
	}
}
