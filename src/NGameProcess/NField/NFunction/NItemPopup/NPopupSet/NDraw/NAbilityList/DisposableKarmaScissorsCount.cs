/*
 * Adds a row telling how many times a karma-scissors unbind can still be used on the item.
 * WriteDisposableBind decides whether the row applies and supplies its caption and count. Execute
 * adds the row only when it returns true.
 */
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
	public static class DisposableKarmaScissorsCount
	{
		public static void Execute(Popup popup, CUIListNew abilityList, Info info)
		{
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = info.ItemFlyweight;
			if(itemFlyweight == null)
				return;

			string description = string.Empty;
			int remainCount = 0;
			bool dirty = WriteDisposableBind(info.ItemFeature,itemFlyweight,out description,out remainCount);
			if(dirty == false)
				return;

			var listItem = abilityList.Add(new ListItem(),false);
			var item = listItem as AbilityListItem;
			var item2 = item.GetEnableAbilityListItemType(AbilityListItem.EType.Description);
			var variable = item2 as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.Description;
			variable.SetDescription(description,remainCount.ToString(),string.Empty,string.Empty,false);
		}
		static bool WriteDisposableBind(
			Logic.NFeature.Item item
			,Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight
			,out string description
			,out int remainCount)
		{
			description = string.Empty;
			remainCount = 0;

			// All three table conditions must hold: the item is tradable, it binds through karma
			// scissors, and it has a karma-scissors count entry. If any one fails, the method
			// returns false with empty outputs.
			bool tradable = itemFlyweight.Trade;
			if(tradable == false)
				return false;

			bool karmaScissorsDisposableBind = itemFlyweight.Bind.KarmaScissors;
			if(karmaScissorsDisposableBind == false)
				return false;

			bool dontHaveMaxCount = itemFlyweight.KarmaScissorsCount.Null;
			if(dontHaveMaxCount)
				return false;

			// The table maximum is the fallback, and a live item instance overrides it with its
			// own count. With a maximum of 3 and an instance holding 1, the row shows 1, while a
			// popup with no instance shows 3.
			remainCount = itemFlyweight.KarmaScissorsCount.MaxCount;
			if(item != null)
				remainCount = item.Base.KarmaScissorsCount;

			var staticSet = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
			description = staticSet.GetMessage("ItemPopup_DisposableUnbindCount");
			return true;
		}		
	}
}
