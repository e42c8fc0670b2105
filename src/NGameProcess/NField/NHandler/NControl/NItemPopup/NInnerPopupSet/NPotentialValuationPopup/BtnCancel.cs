/*
 * Unloads the potential valuation popup through the Loader and clears the field's reference to it.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialValuationPopup
{
	using NGameProcess.NField.NFunction.NResource.NUI;

	public class BtnCancel
		: NBase.NObject.IHandler
	{
		public	BtnCancel() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Loader<NGameObject.NObject.NField.NControl.ItemPopupPotentialValuationPopup>.Unload(field.ItemPopupPotentialValuationPopup);
			field.ItemPopupPotentialValuationPopup = null;
		}
	}
}
