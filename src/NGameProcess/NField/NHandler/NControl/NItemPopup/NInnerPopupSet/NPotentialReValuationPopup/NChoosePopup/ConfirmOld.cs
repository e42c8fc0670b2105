/*
 * Marks the current potential as the player's choice by setting isNew to false and showing only
 * the CheckOld mark. This is the opposite of ConfirmNew, and the choose popup's Confirm handler
 * reads the flag.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NChoosePopup
{
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;

	public class ConfirmOld
		: NBase.NObject.IHandler
	{
		public	ConfirmOld() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.ItemPopupPotentialReValuationChoosePopup.Control.isNew = false;
			field.ItemPopupPotentialReValuationChoosePopup.Control.CheckOld.SetActive(true);
			field.ItemPopupPotentialReValuationChoosePopup.Control.CheckNew.SetActive(false);
		}
	}
}
