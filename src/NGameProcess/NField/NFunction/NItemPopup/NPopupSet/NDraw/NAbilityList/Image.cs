/*
 * Appends a preview image section to the popup's ability list when the item's table entry names a
 * preview image. The section is three rows added in order: a separator line, a localized image
 * title, and the image itself.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList;
using NGameProcess.NField.NFunction.NItemPopup.NPopupSet;

namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw.NAbilityList
{
	public static class Image
	{
		public static void Execute(Popup popup, CUIListNew abilityList, Info info)
		{
			// The pair must be the client binary flyweight; any other type, or an empty image
			// name, adds nothing.
			var itemFlyweight = info.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			if(itemFlyweight == null)
				return;
			string image = itemFlyweight.PreviewImage;
			if(string.IsNullOrEmpty(image))
				return;
			// Unlike the description step, this separator is added even when the list is still
			// empty.
			var commonlistItem = abilityList.Add(new ListItem(),false);
			var commonItem = commonlistItem as AbilityListItem;
			var dirtyItem = commonItem.GetEnableAbilityListItemType(AbilityListItem.EType.Line);

			var staticSet = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
			var imageTitle = staticSet.GetMessage("ItemPopup_ImageTitle");
			var listItem = abilityList.Add(new ListItem(),false);
			var item = listItem as AbilityListItem;
			var item2 = item.GetEnableAbilityListItemType(AbilityListItem.EType.ImageTitle);
			var titleItem = item2 as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.ImageTitle;
			titleItem.SetImageTitle(imageTitle);

			var listImageItem = abilityList.Add(new ListItem(),false);
			var imageItem = listImageItem as AbilityListItem;
			var item3 = imageItem.GetEnableAbilityListItemType(AbilityListItem.EType.Image);
			var imageVariable = item3 as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.Image;
			// Besides the image name, the image row is handed the list and its own row item.
			imageVariable.SetImage(image, abilityList, imageItem);
		}
	}
}
