/*
 * Lists the extra stats a masterpiece label grants, followed by a row showing when the label
 * expires. Rows appear only for an item instance whose equipment entry has masterpiece data and
 * whose label period has not ended by the server clock converted to local time. Each value-type
 * option with a non-zero label value becomes one row, formatted by the strategy its label entry
 * names. The period row closes the section.
 */
using System;
using UnityEngine;
using Swift.Infra.NFlyweight;
using DateTime = System.DateTime;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NData.NOptionData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList;
using NGameProcess.NField.NFunction.NItemPopup.NPopupSet;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw.NAbilityList
{
	public static class LabelItem
	{
		public static void Execute(Popup popup, CUIListNew abilityList, Info info)
		{
			if(info.ItemFeature == null)
				return;

			if(info.ItemFeature.Base.Flyweight.Equip.Null)
				return;

			if(info.ItemFeature.Base.Flyweight.Equip.MasterPiece.Null)
				return;

			Logic.NFeature.NItem.Period period = info.ItemFeature.Equip.GetLabelPeriod();
			DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			// An end time equal to the current time already counts as expired.
			if(period.EndTime <= localTime)
				return;

			var flyweightContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			foreach(var item in info.OptionTree)
			{
				string key = item.Key;
				IOptionData optionData = item.Value;
				if(optionData.Type != EDataType.Value)
					continue;
				var option = optionData as ValueData;
				if(option.LabelValue == 0)
					continue;

				// The label entry is looked up by the option's own code, not by the tree key used
				// in the loop.
				var subFlyweight = flyweightContainer.Search(option.Code) as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
				string optionTextValue = string.Empty;
				var pickType = option.OptionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				if(option.ValueType == EValueDataType.Integer)
				{
					// The code must be a member name of the enum for the option's value type,
					// because Enum.Parse throws on an unknown name. The parsed member and the raw
					// label value go to the strategy for formatting.
					Logic.NTable.NSubFlyweight.Option.Type.EInteger type = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger),option.Code);
					optionTextValue = pickType.GetConvertValue(type,option.LabelValue);
				}
				else if(option.ValueType == EValueDataType.Percent)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPercent type = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent),option.Code);
					optionTextValue = pickType.GetConvertValue(type,option.LabelValue);
				}
				else if(option.ValueType == EValueDataType.Permill)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPermill type = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill),option.Code);
					optionTextValue = pickType.GetConvertValue(type,option.LabelValue);
				}

				// A value type outside the three handled ones still adds a row, with empty value
				// text.
				var listItem = abilityList.Add(new ListItem(),false);
				var item2 = listItem as AbilityListItem;
				var item3 = item2.GetEnableAbilityListItemType(AbilityListItem.EType.LabelOption);
				var variable = item3 as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.LabelOption;
				variable.SetLabelOption(subFlyweight.Label.Value, optionTextValue);
			}

			// The localized format receives year, month, day, hour and minute as placeholders 0 to
			// 4, and this row is added even if no option row was.
			var dateFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_LabelOption_Period");
			dateFormat = string.Format(dateFormat,period.EndTime.Year,period.EndTime.Month,period.EndTime.Day,period.EndTime.Hour,period.EndTime.Minute);
			var periodListItem = abilityList.Add(new ListItem(),false);
			var periodAbilityItem = periodListItem as AbilityListItem;
			var periodVariable = periodAbilityItem.GetEnableAbilityListItemType(AbilityListItem.EType.LabelOptionPeriod);
			var labelOptionPeriod = periodVariable as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.LabelOptionPeriod;
			labelOptionPeriod.SetLabelOptionPeriod(dateFormat);
		}
	}
}
