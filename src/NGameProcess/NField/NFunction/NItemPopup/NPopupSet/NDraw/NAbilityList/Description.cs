/*
 * Appends the item's localized description text to the popup's ability list. It draws nothing
 * unless the item's table pair is the client binary flyweight, its description key is non-empty,
 * and that key resolves to a non-empty message.
 */
using System;
using System.Linq;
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
	public static class Description
	{
		public static void Execute(Popup popup, CUIListNew abilityList, Info info)
		{
			var itemFlyweight = info.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			if(itemFlyweight == null)
				return;
			if(string.IsNullOrEmpty(itemFlyweight.Description))
				return;
			var description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Description);
			if(string.IsNullOrEmpty(description))
				return;

			// A separator row is inserted only when earlier steps have already added rows, so a
			// description that starts the list has no line above it.
			if(0 != abilityList.Count)
			{
				var commonlistItem = abilityList.Add(new ListItem(),false);
				var commonItem = commonlistItem as AbilityListItem;
				var dirtyItem = commonItem.GetEnableAbilityListItemType(AbilityListItem.EType.Line);
			}

			// The description row is taken as the Description variant of the list item and resized
			// to fit the text.
			var listItem = abilityList.Add(new ListItem(),false);
			var item = listItem as AbilityListItem;
			var item2 = item.GetEnableAbilityListItemType(AbilityListItem.EType.Description);
			var variable = item2 as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.Description;
			variable.SetDescription_ResizeHeight(description);
		}
	}
}
