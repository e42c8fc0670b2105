/*
 * Handles confirmation on the popup shown when a re-valuation completes. It redraws the
 * re-valuation popup from the item's committed potential, using GetPotentialGrade and
 * PotentialOptionTree rather than the temporary options. It then closes the completion popup and
 * rebuilds the item popup's base info. The conversion and comparison are run again before the item
 * popup is refreshed and the back-button stack is popped. The drawing steps mirror the
 * new-potential branch of the choose popup's Confirm.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NCompletePopup
{
	using NGameObject.NControl.NItemPopup.NData;
	using static NGameObject.NControl.NItemPopup.Types;
	using NGameObject.NControl.NItemPopupPotentialReValuationPopup;
	using NGameObject.NObject.NField.NControl.NCommon;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
	using Logic.NFeature;
	using System;
	using System.Collections.Generic;
	using PotentialGrade = Logic.NTable.NFlyweight.NPotential.PotentialGrade;
	using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;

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

			NGameObject.NControl.ItemPopupPotentialReValuationPopup control = field.ItemPopupPotentialReValuationPopup.Control;
			Item valuedItem = field.ItemPopupPotentialReValuationCompletePopup.ValuedItem;
			// The grade value is used directly as the key into the grade table's IndexContainer.
			System.UInt16 grade = valuedItem.Equip.GetPotentialGrade();

			PotentialGrade.BinaryFlyweight potentialGrade = PotentialGrade.Static.Instance.IndexContainer[grade];
			control.Grade.SetSprite(potentialGrade.IconName);

			String potentialTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_Potential_Common_PotentialTitle");
			// The title colour follows the grade type. Grade types other than Rare, Epic and
			// Unique keep whatever title text was set before.
			if (potentialGrade.type == PotentialGrade.Type.Rare)
			{
				control.PotentialTitle.SetText(TextColor.Rare + potentialTitle);
			}
			else if (potentialGrade.type == PotentialGrade.Type.Epic)
			{
				control.PotentialTitle.SetText(TextColor.Epic + potentialTitle);
			}
			else if (potentialGrade.type == PotentialGrade.Type.Unique)
			{
				control.PotentialTitle.SetText(TextColor.Unique + potentialTitle);
			}

			String cubeComment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_One_More_Time");
			control.CubeUseDesc.SetText(cubeComment);

			// Rows are hidden first, so only as many rows as there are committed options become
			// visible again below.
			foreach (Option option in control.listOption)
			{
				option.gameObject.SetActive(false);
			}

			int index = 0;
			// The committed option tree is used here, not TempPotentialOptionTree. Each key is an
			// option index and each value is its raw amount.
			foreach (KeyValuePair<System.Int16, System.Int32> pair in valuedItem.Equip.PotentialOptionTree)
			{
				System.Int16 optionIndex = pair.Key;
				System.Int32 optionValue = pair.Value;

				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
				String type = optionFlyweight.Code.Value;

				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(type);
				IStrategy formatCaster = optionLabelFlyweight.UINumberFormat.Value as IStrategy;

				String convertValue = String.Empty;
				// SortType selects the enum that the option code is parsed into. Enum.Parse throws
				// if the code is not a member, and unmatched sort types leave the value text
				// empty.
				if (Logic.NTable.NFlyweight.NItem.Option.Type.Integer == optionFlyweight.SortType)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EInteger optionType = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)(Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), type));
					convertValue = formatCaster.GetConvertValue(optionType, optionValue);
				}
				else if (Logic.NTable.NFlyweight.NItem.Option.Type.Percent == optionFlyweight.SortType)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPercent optionType = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)(Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), type));
					convertValue = formatCaster.GetConvertValue(optionType, optionValue);
				}
				else if (Logic.NTable.NFlyweight.NItem.Option.Type.Permill == optionFlyweight.SortType)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPermill optionType = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)(Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), type));
					convertValue = formatCaster.GetConvertValue(optionType, optionValue);
				}

				control.listOption[index].gameObject.SetActive(true);
				control.listOption[index].Type.SetText(TextColor.Gray + optionLabelFlyweight.Label.Value);
				control.listOption[index].Value.SetText(TextColor.Gray + convertValue);

				index++;
			}

			// The completion popup is closed only after the re-valuation popup has been redrawn.
			Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationCompletePopup);

			NGameObject.NControl.NItemPopup.NData.Info baseInfo = field.ItemPopup.PopupData.BaseInfo;
			// A new Info is built from the same six fields of the old base info, and it replaces
			// the object held in PopupData.
			NGameObject.NControl.NItemPopup.NData.Info info = new NGameObject.NControl.NItemPopup.NData.Info(baseInfo.InfoType, baseInfo.ContentsType, baseInfo.ButtonType, baseInfo.ContentsData, baseInfo.ItemFeature, baseInfo.ItemFlyweight);
			field.ItemPopup.PopupData.BaseInfo = info;

			// The data conversion runs on the replacement info before any comparison is made.
			NGameProcess.NField.NFunction.NItemPopup.NDataConverting.InfoSetting.Execute(field.ItemPopup.PopupData.BaseInfo, 0);
			// Comparison runs both ways, base against compare and compare against base, and only
			// when a compare info is present.
			if (field.ItemPopup.PopupData.CompareInfo != null)
			{
				field.ItemPopup.PopupData.BaseInfo.Compare(field.ItemPopup.PopupData.CompareInfo);
				field.ItemPopup.PopupData.CompareInfo.Compare(field.ItemPopup.PopupData.BaseInfo);
			}

			// The refresh draws the item popup from the rebuilt PopupData.
			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Refresh(field.ItemPopup);

			NGameObject.NControl.StackBackButton.Pop();
		}
	}
}
