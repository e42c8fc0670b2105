/*
 * Confirms keeping the current potential from the not-choose popup. It repeats the keep-old branch
 * of the choose popup's Confirm: the item's temporary options are cleared, the choice is sent with
 * false and false, and the cube hint is reset. Unlike that branch, it closes both the choose popup
 * and the not-choose popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NNotChoosePopup
{
	using static NGameObject.NControl.NItemPopup.Types;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;
	using System;

	public class Confirm
		: NBase.NObject.IHandler
	{
		public	Confirm() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Item valuedItem = field.ItemPopupPotentialReValuationChoosePopup.valuedItem;
			valuedItem.Equip.ClearTempPotentialOption();
			QA_ChooseRevaluation.Send(valuedItem.Base.ItemNo, false, false);

			// The choose popup is closed first, then the not-choose popup, and both are closed
			// through the fully qualified popup set.
			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationChoosePopup);
			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationNotChoosePopup);

			NGameObject.NControl.ItemPopupPotentialReValuationPopup control = field.ItemPopupPotentialReValuationPopup.Control;
			String cubeComment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_One_More_Time");
			control.CubeUseDesc.SetText(cubeComment);
		}
	}
}
