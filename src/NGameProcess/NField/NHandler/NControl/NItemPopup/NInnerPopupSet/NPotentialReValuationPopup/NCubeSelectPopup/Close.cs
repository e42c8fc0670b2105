/*
 * Resets the cube selection: the icon returns to its default, CubeItem is set to null,
 * CubeItemIndex is set to 0 and the cube select popup is hidden. Revaluation treats an index of 0
 * or less as no cube selected.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NCubeSelectPopup
{
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;

	public class Close
		: NBase.NObject.IHandler
	{
		public	Close() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.ItemPopupPotentialReValuationPopup.Control.CubeIcon.SetDefault();
            field.ItemPopupPotentialReValuationPopup.CubeItem = null;
            field.ItemPopupPotentialReValuationPopup.CubeItemIndex = 0;
			field.ItemPopupPotentialReValuationPopup.Control.CubeSelectPopup.gameObject.SetActive(false);
		}
	}
}
