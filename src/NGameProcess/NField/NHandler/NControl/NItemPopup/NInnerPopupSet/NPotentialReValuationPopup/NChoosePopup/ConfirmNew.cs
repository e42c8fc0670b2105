/*
 * Marks the new potential as the player's choice by setting isNew to true and showing only the
 * CheckNew mark. The choose popup's Confirm handler reads isNew to pick its branch, and ConfirmOld
 * reverses this state.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NChoosePopup
{
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;

	public class ConfirmNew
		: NBase.NObject.IHandler
	{
		public	ConfirmNew() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.ItemPopupPotentialReValuationChoosePopup.Control.isNew = true;
			field.ItemPopupPotentialReValuationChoosePopup.Control.CheckOld.SetActive(false);
			field.ItemPopupPotentialReValuationChoosePopup.Control.CheckNew.SetActive(true);
		}
	}
}
