/*
 * Switches the upgrade popup to the Transmission tab, which is allowed only for sealed items. An
 * unsealed item gets a notice and the tab stays as it is.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
	using NGameObject.NControl;
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using NGameProcess.NField.NFunction.NUI;
	using Logic.NFeature;

	public class ButtonTransmissionTab
		: NBase.NObject.IHandler
	{
		public ButtonTransmissionTab() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Item selectedItem = NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectedItem;
			if (selectedItem.Equip.IsSealed == false)
			{
				SystemMessage.Notify("ItemPopup_Upgrade_Transmission_Can_Not_Open");
				return;
			}

			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectMenuTab(ItemPopupUpgradePopup.ETab.Transmission);
		}
	}
}
