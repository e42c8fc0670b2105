/*
 * Adds one ability-list row for each option in the item's option tree that has a label entry. Each
 * row receives the whole option data and the comparison flag rather than preformatted text.
 */
using System;
using UnityEngine;
using Swift.Infra.NFlyweight;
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
	public static class Option
	{
		public static void Execute(Popup popup, CUIListNew abilityList, Info info)
		{
			var flyweightContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			foreach(var item in info.OptionTree)
			{
				var subFlyweight = flyweightContainer.SearchCode(item.Key) as ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
				if(subFlyweight == null)
					continue;
				// Only value entries are filtered: one is skipped when both its combined and
				// compared values are 0. An option with 0 on this item but 5 on the compared item
				// still shows, and other entry types always get a row.
				if(item.Value.Type == EDataType.Value)
				{
					var option = item.Value as ValueData;
					if(option.CombineValue == 0
					&& option.ComparedValue == 0)
						continue;
				}

				var listItem = abilityList.Add(new ListItem(),false);
				var item2 = listItem as AbilityListItem;
				var item3 = item2.GetEnableAbilityListItemType(AbilityListItem.EType.Description);
				var variable = item3 as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.Description;
				variable.SetDescription(subFlyweight.Label.Value,item.Value,info.IsCompared,false,string.Empty);
			}
		}
	}
}
