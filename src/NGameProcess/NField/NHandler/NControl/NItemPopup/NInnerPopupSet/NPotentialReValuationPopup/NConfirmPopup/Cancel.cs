/*
 * Closes the re-valuation confirm popup without sending any request.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NConfirmPopup
{
	using static NGameObject.NControl.NItemPopup.Types;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;

	public class Cancel
		: NBase.NObject.IHandler
	{
		public	Cancel() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationConfirmPopup);
		}
	}
}
