/*
 * Appends the suitable-pet section to an item popup's ability list: a dividing line when rows
 * already exist, a titled separator, then one description row per pet name. Pet names come from
 * walking the pet equipment's code tree, each code's dummy tree and each dummy's pet item tree,
 * with no merging, so a pet reached through several paths gets a row for each.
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

	public static class PetEquipSuitablePet
	{
		#region Methods

		public static void Execute(
			Popup popup,
			CUIListNew abilityList,
			Info info
			)
		{
			// The line row is added only when earlier sections already put rows in the list, so an
			// empty list starts directly with the separator.
			if(abilityList.Count != 0 )
			{
				UIListItem listItem = abilityList.Add(new ListItem(), false);
				AbilityListItem abilityListItem = listItem as AbilityListItem;
				IAbilityListItem enableAbilityListItem = abilityListItem.GetEnableAbilityListItemType(
					AbilityListItem.EType.Line );
			}

			string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "ItemPopup_PetEquip_SuitablePetLabel" );

			{
				// The separator carries the localized title and is added even when no pet rows
				// follow, so the heading still shows for equipment with no pets.
				UIListItem listItem = abilityList.Add(new ListItem(), false);
				AbilityListItem abilityListItem = listItem as AbilityListItem;
				IAbilityListItem enableAbilityListItem = abilityListItem.GetEnableAbilityListItemType(
					AbilityListItem.EType.Separator );

				var separator = enableAbilityListItem as Separator;
				separator.TextLabel.SetText( title, true );
			}

			foreach( var pair in info.ItemFlyweight.PetEquip.EquipCodeTree ) 
			{
				Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight binaryFlyweight = pair.Value;

				foreach( var pair2 in binaryFlyweight.DummyTree ) 
				{
					Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight binaryFlyweight2 = pair2.Value;

					foreach( var pair3 in binaryFlyweight2.Pet.PetItemTree ) 
					{
						Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight petItemBinaryFlyweightBase = pair3.Value;
						// The pet's item entry is reached through its pair member and cast to the
						// client-side item type, which holds the language key for the pet's
						// display name.
						ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight3 = petItemBinaryFlyweightBase.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

						string petName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( binaryFlyweight3.Language );

						UIListItem listItem = abilityList.Add(new ListItem(), false);
						AbilityListItem abilityListItem = listItem as AbilityListItem;
						IAbilityListItem enableAbilityListItem = abilityListItem.GetEnableAbilityListItemType(
							AbilityListItem.EType.Description );

						var description = enableAbilityListItem as NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem.Description;
						// Only the first text slot gets the pet name; the other three stay empty.
						description.SetDescription( petName , string.Empty , string.Empty , string.Empty , false );
					}
				}
			}
		}

		#endregion Methods
	}
}
