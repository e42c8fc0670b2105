/*
 * Closes the re-valuation fail popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NFailPopup
{
	using static NGameObject.NControl.NItemPopup.Types;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;

	public class Confirm
		: NBase.NObject.IHandler
	{
		public	Confirm() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationFailPopup);
		}
	}
}
