/*
 * Closes the whole upgrade popup through the inner popup set.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;

	public class CloseMenu
		: NBase.NObject.IHandler
	{
		public	CloseMenu() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Static.Instance.Close(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupUpgradePopup);
		}
	}
}
