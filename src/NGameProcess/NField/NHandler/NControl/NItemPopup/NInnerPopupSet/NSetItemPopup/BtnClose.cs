/*
 * Closes the set item popup through the inner popup set.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NSetItemPopup
{
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using static NGameObject.NControl.NItemPopup.Types;

	public class BtnClose
		: NBase.NObject.IHandler
	{
		// == 생성자 ==
		public	BtnClose() {}



		// == NBase.NObject.IHandler ==
		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			Static.Instance.Close(InnerPopupType.ItemPopupSetItemPopup);
		}
	}
}
