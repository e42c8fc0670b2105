/*
 * Closes only the not-choose popup, which leaves the choose popup open so the player can still
 * pick.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NNotChoosePopup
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
			Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationNotChoosePopup);
		}
	}
}
