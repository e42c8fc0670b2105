/*
 * Closes the upgrade ask popup through the upgrade popup's draw functions.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;

	public class CancelUpgradeAsk
		: NBase.NObject.IHandler
	{
		public	CancelUpgradeAsk() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.CloseUpgradeAskPopup();
		}
	}
}
