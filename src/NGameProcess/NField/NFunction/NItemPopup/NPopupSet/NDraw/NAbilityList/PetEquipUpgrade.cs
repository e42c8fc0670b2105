/*
 * Adds one description row to an item popup's ability list, pairing the pet equipment upgrade
 * label with an equipment level.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NPopupSet.NDraw.NAbilityList
{
	using UIBase.NComponent;
	using UIBase.NComponent.NList;
	using UIBase.NObject.NList;

	using NGameObject.NControl.NItemPopup;
	using NGameObject.NControl.NItemPopup.NData;
	using NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList;


	using NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem;

	public static class PetEquipUpgrade
	{
		#region Methods

		public static void Execute(
			Popup popup,
			CUIListNew abilityList,
			Info info
			)
		{
			string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "ItemPopup_PetEquip_UpgradeLabel" );
			// The level defaults to the item table's start level and is replaced by the upgrade
			// level from the item's contents data when both that data and its upgrade part exist;
			// for example, a start level of 1 with an upgrade level of 4 shows 4.
			int startLevel = info.ItemFlyweight.PetEquip.StartLevel.Index.Value;
			if( info.ContentsData != null &&
				info.ContentsData.PetEquipUpgrade != null )
			{
				startLevel = info.ContentsData.PetEquipUpgrade.EquipLevel;
			}

			{
				UIListItem listItem = abilityList.Add(new ListItem(), false);
				AbilityListItem abilityListItem = listItem as AbilityListItem;
				IAbilityListItem enableAbilityListItem = abilityListItem.GetEnableAbilityListItemType(
					AbilityListItem.EType.Description );

				var description = enableAbilityListItem as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.Description;
				// The level goes into the second text slot as decimal text, and the last two slots
				// stay empty.
				description.SetDescription( title , startLevel.ToString() , string.Empty , string.Empty , false );
			}
		}

		#endregion Methods
	}
}
