/*
 * Handles release of the confirm button on the popup where the player picks between the current
 * potential and the newly rolled one. The choice is read from the choose popup's isNew flag, which
 * ConfirmNew sets to true and ConfirmOld sets to false. Keeping the old potential discards the
 * item's temporary options, reports the choice, closes the popup and resets the cube hint. Taking
 * the new potential reports the choice, closes the popup, and then redraws the re-valuation
 * popup's grade icon, title and option rows from the item's temporary options. It ends by
 * refreshing the bag list.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NChoosePopup
{
	using static NGameObject.NControl.NItemPopup.Types;
	using NGameObject.NControl.NItemPopupPotentialReValuationPopup;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;
	using System;
	using System.Collections.Generic;
	using TextColor = NGameObject.NObject.NField.NControl.NCommon.TextColor;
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

			// isNew false means the player kept the current potential. The rolled temporary
			// options are cleared locally before the choice is sent.
			if (!field.ItemPopupPotentialReValuationChoosePopup.Control.isNew)
			{
				Item item = field.ItemPopupPotentialReValuationChoosePopup.valuedItem;
				item.Equip.ClearTempPotentialOption();
				// The second argument is false here and true in the other branch. The restored
				// flag is always false when the old potential is kept.
				QA_ChooseRevaluation.Send(item.Base.ItemNo, false, false);

				// The choose popup is closed before the underlying re-valuation popup's hint text
				// is reset.
				Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationChoosePopup);

				NGameObject.NControl.ItemPopupPotentialReValuationPopup control = field.ItemPopupPotentialReValuationPopup.Control;
				String cubeComment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_One_More_Time");
				control.CubeUseDesc.SetText(cubeComment);
			}
			else
			{
				Item item = field.ItemPopupPotentialReValuationChoosePopup.valuedItem;
				bool restored = false;
				// restored is true whenever the bag's RestoredItemNo is non-zero. For example, 0
				// leaves it false and 5 sets it true.
				if (Logic.Static.Entity.User.Bag.RestoredItemNo != 0)
				{
					restored = true;
				}

				QA_ChooseRevaluation.Send(item.Base.ItemNo, true, restored);

				// The item and the new grade are read before the popup is closed. From here on the
				// method uses only these locals and the re-valuation popup's control.
				Item reValuationItem = field.ItemPopupPotentialReValuationChoosePopup.valuedItem;
				PotentialGrade.BinaryFlyweight newGradeFlyweight = field.ItemPopupPotentialReValuationChoosePopup.newGradeFlyweight;

				Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationChoosePopup);

				NGameObject.NControl.ItemPopupPotentialReValuationPopup complet = field.ItemPopupPotentialReValuationPopup.Control;
				String cubeComment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_One_More_Time");
				complet.CubeUseDesc.SetText(cubeComment);

				// The grade row is fetched again from the table by the index of the new grade
				// flyweight, and its IconName supplies the grade sprite.
				PotentialGrade.BinaryFlyweight potentialGrade = PotentialGrade.Static.Instance.IndexContainer[newGradeFlyweight.Index];
				complet.Grade.SetSprite(potentialGrade.IconName);

				String potentialTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_Potential_Common_PotentialTitle");
				// Rare, Epic and Unique prefix the title with their colour code. Any other grade
				// type leaves the title text as it was.
				if (potentialGrade.type == PotentialGrade.Type.Rare)
				{
					complet.PotentialTitle.SetText(TextColor.Rare + potentialTitle);
				}
				else if (potentialGrade.type == PotentialGrade.Type.Epic)
				{
					complet.PotentialTitle.SetText(TextColor.Epic + potentialTitle);
				}
				else if (potentialGrade.type == PotentialGrade.Type.Unique)
				{
					complet.PotentialTitle.SetText(TextColor.Unique + potentialTitle);
				}

				// All rows are hidden first so that rows beyond the number of new options stay
				// hidden. With four rows and three options, the fourth row remains inactive.
				foreach (Option option in complet.listOption)
				{
					option.gameObject.SetActive(false);
				}

				int index = 0;
				// Each entry maps an option index to its raw value. Rows are filled in the tree's
				// iteration order, starting at row 0.
				foreach (KeyValuePair<System.Int16, System.Int32> pair in reValuationItem.Equip.TempPotentialOptionTree)
				{
					System.Int16 optionIndex = pair.Key;
					System.Int32 optionValue = pair.Value;

					// The option row's Code string is used twice: to find the display label and to
					// parse the option's enum member.
					Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
					String type = optionFlyweight.Code.Value;

					ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(type);
					IStrategy formatCaster = optionLabelFlyweight.UINumberFormat.Value as IStrategy;

					String convertValue = String.Empty;
					// SortType picks which enum the code is parsed into. Enum.Parse throws if the
					// code names no member of that enum. Any other sort type leaves convertValue
					// empty, so the row shows only the colour prefix.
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

					// The row at the running index is activated and given the grey-coloured label
					// and the formatted value.
					complet.listOption[index].gameObject.SetActive(true);
					complet.listOption[index].Type.SetText(TextColor.Gray + optionLabelFlyweight.Label.Value);
					complet.listOption[index].Value.SetText(TextColor.Gray + convertValue);

					index++;
				}

				// The bag list is redrawn after the choice has been sent.
				NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();
			}
		}
	}
}
