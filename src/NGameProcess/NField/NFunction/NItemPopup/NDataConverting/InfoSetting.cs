/*
 * Fills an item popup's Info with option rows built from item table data and, when the item is
 * owned, its runtime feature data. Execute picks one branch by item kind. Each branch fills up to
 * four Option accumulators (base, additional, potential, label) and passes them to optionSetting.
 * optionSetting turns every Integer, Percent and Permill option type into a ValueData row and
 * every true Boolean flag into a DescriptionData row of the Info option tree. Equipment then
 * copies the rows named by its parts' main options into the main option tree, which needs
 * optionSetting to have run first; pets also write set effects per set count through
 * optionSetting_PetSet.
 */
using System;

using Logic.NFeature.NProperty.NBattler;
using Option = Logic.NFeature.NProperty.NBattler.Option;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
using NGameObject.NControl.NItemPopup.NData.NOptionData;
using NGameObject.NControl.NItemPopup.NData;

using Swift.Infra.NFlyweight;

using MainOption = ClientLogic.Table.NFlyweight.NItem.Parts.MainOption;
using Logic.NTable.NFlyweight.NItem;


namespace NGameProcess.NField.NFunction.NItemPopup.NDataConverting
{
	/// <summary>
	/// Holds no state of its own; every result is written into the Info passed in.
	/// </summary>
	public static class InfoSetting
	{
		#region method
		/// <summary>
		/// Kinds are checked in a fixed order, so a flyweight with a non-null Equip part takes the
		/// equipment path even if other parts are set. If no part is non-null, nothing is written.
		/// upgradeLevel only matters for an equipment item without ItemFeature.
		/// </summary>
		public static void Execute( Info info, int upgradeLevel = 0 )
		{
			if(false == info.ItemFlyweight.Equip.Null) {
				setting_Equip( info, upgradeLevel );
			} else if(false == info.ItemFlyweight.Vehicle.Null) {
				// Vehicles reuse the equipment path with level 0, so the dummy path never adds an
				// upgrade bonus for them.
				setting_Equip( info, 0 );
			} else if(false == info.ItemFlyweight.Pet.Null) {
				setting_Pet( info );
			} else if(false == info.ItemFlyweight.PetEquip.Null) {
				setting_PetEquip( info );
			}
		} 
		
		/// <summary>
		/// For a vehicle the base option starts from the vehicle table option. ItemFeature then
		/// decides between the owned item's stored values and table defaults for a dummy item.
		/// </summary>
		private static void setting_Equip( Info info, int upgradeLevel )
		{
			Option option = new Option();
			option.Init();
			
			if(false == info.ItemFlyweight.Vehicle.Null) {
				option.Append( info.ItemFlyweight.Vehicle.Option );
			}
				

			Option additional = new Option();
			additional.Init();
			
			Option potentialOption = new Option();
			potentialOption.Init();
			
			Option labelOption = new Option();
			labelOption.Init();
			
			// With ItemFeature, upgradeLevel is ignored. Without it, only base and additional are
			// filled, and the potential and label columns stay zero.
			if(info.ItemFeature != null) {
				setting_Equip_Item( info, option, additional, potentialOption, labelOption );
			} else {
				setting_Equip_DummyItem( info, upgradeLevel, option, additional );
			}
			
			// This call must come before the main option loop below, because that loop looks up
			// rows this call inserts.
			optionSetting( info, option, additional, potentialOption, labelOption );
		
			// The parts pair is cast to the client-side Parts.Flyweight to reach its MainOptions
			// list, whose codes pick the rows to promote.
			ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight itemPartsFlyweight = info.ItemFlyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;
			foreach(MainOption mainOption in itemPartsFlyweight.MainOptions) {
				IOptionData optionData;
				// Codes with no row in the option tree are skipped silently; the rest are inserted
				// a second time into the main option tree.
				bool success = info.SearchOptionTree( mainOption.Code.Value, out optionData );
				if(false == success) {
					continue;
				}
				
				info.InsertMainOptionTree( optionData );
			}
		}		
		
		/// <summary>
		/// Returns with all four accumulators untouched if the feature has no Equip data. Each tree
		/// maps an option table index to a raw value. The table row's SortType picks the Integer,
		/// Percent or Permill bucket, and its Code must be the exact name of a member of the
		/// matching enum, or Enum.Parse throws. Rows with any other sort type are dropped.
		/// </summary>
		private static void setting_Equip_Item( Info info, Option option, Option additional, Option potentialOption, Option labelOption )
		{
			if(info.ItemFeature.Equip == null) {
				return;
			}
			
			//장비 옵션
			if(info.ItemFeature.Equip.DefaultFlyweight != null) {
				// The equipment's default option goes into additional, not base, so it appears in
				// the equipAdditional column.
				additional.Append( info.ItemFeature.Equip.DefaultFlyweight.Option );
			}
		
			// Dynamic options are the base (own) values of the owned item.
			foreach(var kv in info.ItemFeature.Equip.DynamicOptionTree) {
				short index = kv.Key;
				int value = kv.Value;
				
				Logic.NTable.NFlyweight.NItem.Option.Flyweight flyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( index );
				if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer) {
					EInteger type = (EInteger) Enum.Parse( typeof( EInteger ), flyweight.Code.Value );
					option.AppendInteger( type, value );
				} else if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent) {
					EPercent type = (EPercent) Enum.Parse( typeof( EPercent ), flyweight.Code.Value );
					option.AppendPercent( type, value );
				} else if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill) {
					EPermill type = (EPermill) Enum.Parse( typeof( EPermill ), flyweight.Code.Value );
					option.AppendPermill( type, value );
				}
			}
			
			
			//잠재 능력치
			foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
				short index = kv.Key;
				int value = kv.Value;
				
				// Potential values are kept in their own accumulator, so optionSetting shows them
				// as a separate column.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight flyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( index );
				if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer) {
					EInteger type = (EInteger) Enum.Parse( typeof( EInteger ), flyweight.Code.Value );
					potentialOption.AppendInteger( type, value );
				} else if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent) {
					EPercent type = (EPercent) Enum.Parse( typeof( EPercent ), flyweight.Code.Value );
					potentialOption.AppendPercent( type, value );
				} else if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill) {
					EPermill type = (EPermill) Enum.Parse( typeof( EPermill ), flyweight.Code.Value );
					potentialOption.AppendPermill( type, value );
				}				
			}
			
			
			//라벨 능력치
			foreach(var kv in info.ItemFeature.Equip.LabelOptionTree) {
				short index = kv.Key;
				int value = kv.Value;
				
				// Label values fill the fourth accumulator, which becomes the label column.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight flyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( index );
				if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer) {
					EInteger type = (EInteger) Enum.Parse( typeof( EInteger ), flyweight.Code.Value );
					labelOption.AppendInteger( type, value );
				} else if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent) {
					EPercent type = (EPercent) Enum.Parse( typeof( EPercent ), flyweight.Code.Value );
					labelOption.AppendPercent( type, value );
				} else if(flyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill) {
					EPermill type = (EPermill) Enum.Parse( typeof( EPermill ), flyweight.Code.Value );
					labelOption.AppendPermill( type, value );
				}
			}
		}
		
		
		/// <summary>
		/// Dummy path. The base is the equipment table option. An upgrade bonus goes into
		/// additional only when upgradeLevel is nonzero, an upgrade table reference exists, and its
		/// DefaultTree has an entry for exactly that level. For example, upgradeLevel 5 with
		/// entries only for 1 to 4 adds nothing.
		/// </summary>
		private static void setting_Equip_DummyItem( Info info, int upgradeLevel, Option option, Option additional )
		{	
			//장비 옵션
			option.Append( info.ItemFlyweight.Equip.Option );
			if(upgradeLevel == 0) {
				return;
			}
			
			if(info.ItemFlyweight.Equip.Upgrade.UpgradeRef == null) {
				return;
			}
			
			Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight upgradeDefaultFlyweight;
			bool success = info.ItemFlyweight.Equip.Upgrade.UpgradeRef.DefaultTree.TryGetValue( upgradeLevel, out upgradeDefaultFlyweight );
			if(false == success) {
				return;
			}
			
			additional.Append( upgradeDefaultFlyweight.Option );
		}
		
		/// <summary>
		/// Pet path. The base is the pet table option, and additional is a pet level option.
		/// </summary>
		private static void setting_Pet( Info info )
		{
			Option option = new Option();
			option.Init();
			option.Append( info.ItemFlyweight.Pet.Option );
				
			Option additional = new Option();
			additional.Init();
			
			// The default level row is the table row at the pet's start level.
			Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight petLevelFlyweight = Logic.NTable.NFlyweight.NItem.PetLevel.Static.Instance.Container.SearchIndex( info.ItemFlyweight.Pet.StartLevel.Index.Value );
			
			// For an owned pet, the level stored in its feature replaces the start-level default.
			if(info.ItemFeature != null && info.ItemFeature.Pet.PetLevel != null) {
				petLevelFlyweight = info.ItemFeature.Pet.PetLevel;
			}
				
			// If neither source yields a level row, additional stays empty.
			if(petLevelFlyweight != null) {
				additional.Append( petLevelFlyweight.Option );
			}

			// Pets have no potential or label data, so these stay empty and those columns come out
			// as zero.
			Option potentialOption = new Option();
			potentialOption.Init();
				
			Option labelOption = new Option();
			labelOption.Init();
			
			optionSetting( info, option, additional, potentialOption, labelOption );
		
			
			//세트 효과
			if(info.ItemFlyweight.Pet.DummyCode.Pet.PetSetOption == null) {
				return;
			}
			
			// Each CountTree entry is one set tier. Its Count is used as the key the tier's rows
			// are written under, so tiers with different counts stay apart.
			foreach(var kv in info.ItemFlyweight.Pet.DummyCode.Pet.PetSetOption.CountTree) {
				Logic.NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight.Set petSetOptionSetFlyweight = kv.Value;
				
				Option petSetOption = new Option();
				petSetOption.Init();
				petSetOption.Append( petSetOptionSetFlyweight.Option );
				
				optionSetting_PetSet( info, petSetOptionSetFlyweight.Count, petSetOption );
			}
		}
		
		/// <summary>
		/// Pet equipment path. The base is its table option, and additional comes from the level
		/// table.
		/// </summary>
		private static void setting_PetEquip( Info info )
		{
			Option option = new Option();
			option.Init();
			option.Append( info.ItemFlyweight.PetEquip.Option );
			
			Option additional = new Option();
			additional.Init();

			// The level defaults to the table start level. It is replaced by the equipped item
			// level of the owned pet feature when there is one.
			int lv = info.ItemFlyweight.PetEquip.StartLevel.Index.Value;
			if(info.ItemFeature != null && info.ItemFeature.Pet != null) {
				lv = info.ItemFeature.Pet.EquipItemLevel.Index.Value;
			}
			
			Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight petEquipLevelFlyweight = Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex( lv );
			if(petEquipLevelFlyweight != null) {
				// The level row holds options keyed by usable option. GetOption picks the one for
				// this equipment's UsableOption, and a null result leaves additional empty.
				Logic.NTable.NSubFlyweight.Option option2 = petEquipLevelFlyweight.GetOption( info.ItemFlyweight.PetEquip.UsableOption );
				if(option2 != null) {
					additional.Append( option2 );
				}
			}
			
			Option potentialOption = new Option();
			potentialOption.Init();
			
			Option labelOption = new Option();
			labelOption.Init();
			
			optionSetting( info, option, additional, potentialOption, labelOption );
		}
		
		/// <summary>
		/// Walks every member of each numeric option enum, skipping the __MAX__ sentinel, and
		/// inserts one row per member even when all its values are zero. The four accumulators
		/// become the own, additional, potential and label columns. The label text flyweight is
		/// found by the enum member's name.
		/// </summary>
		private static void optionSetting( Info info, Option option, Option additional, Option potential, Option label )
		{
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

			foreach(System.Object o in Enum.GetValues( typeof( EInteger ) )) {
				EInteger type = (EInteger) o;
				if(type.Equals( EInteger.__MAX__ )) {
					continue;
				}
				
				// 값 처리
				int own = option.GetInteger( type );
				int equipAdditional = additional.GetInteger( type );
				int potentialAdditional = potential.GetInteger( type );
				int labelAdditional = label.GetInteger( type );
				
				// 텍스트 처리
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelContainer.SearchCode( type.ToString() );
				
				// potentialIndex counts every entry of PotentialOptionTree it visits, including
				// entries of other sort types. It stops at the first entry whose type matches. For
				// example, with three entries and a match at the second, it is 2. With no match,
				// it equals the entry count, 3. Without equipment feature data, it is 0.
				int potentialIndex = 0;
				if(info.ItemFeature != null && info.ItemFeature.Equip != null) {
					foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
						potentialIndex++;
						Logic.NTable.NFlyweight.NItem.Option.Flyweight potentialFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( kv.Key );
						if(potentialFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Integer) {
							continue;
						}
						
						EInteger potentialType = (EInteger) Enum.Parse( typeof( EInteger ), potentialFlyweight.Code.Value );
						// break keeps the position of the first matching potential entry; later
						// duplicates of the same type are never reached.
						if(type == potentialType) {
							break;
						}
					}
				}
				
				ValueData valueData = new ValueData( type.ToString(), flyweight, own, equipAdditional, potentialAdditional, labelAdditional, EValueDataType.Integer, potentialIndex );
				info.InsertOptionTree( valueData );
			}
		
		
			foreach(System.Object o in Enum.GetValues( typeof( EPercent ) )) {
				EPercent type = (EPercent) o;
				if(type.Equals( EPercent.__MAX__ )) {
					continue;
				}
				
				// Percent and Permill values are passed as their RawValue integers. EValueDataType
				// tells ValueData which kind the integer is.
				int own = option.GetPercent(type).RawValue;
				int equipAdditional = additional.GetPercent(type).RawValue;
				int potentialAdditional = potential.GetPercent(type).RawValue;
				int labelAdditional = label.GetPercent(type).RawValue;
								
				// 텍스트 처리
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelContainer.SearchCode( type.ToString() );
			
				int potentialIndex = 0;
				if(info.ItemFeature != null && info.ItemFeature.Equip != null) {
					foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
						potentialIndex++;
						Logic.NTable.NFlyweight.NItem.Option.Flyweight potentialFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( kv.Key );
						if(potentialFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Percent) {
							continue;
						}
						
						EPercent potentialType = (EPercent) Enum.Parse( typeof( EPercent ), potentialFlyweight.Code.Value );
						if(type == potentialType) {
							break;
						}
					}
				}
				
				ValueData valueData = new ValueData( type.ToString(), flyweight, own, equipAdditional, potentialAdditional, labelAdditional, EValueDataType.Percent, potentialIndex );
				info.InsertOptionTree( valueData );
			}
				
				
				
			foreach(System.Object o in Enum.GetValues( typeof( EPermill ) )) {
				EPermill type = (EPermill) o;
				if(type.Equals( EPermill.__MAX__ )) {
					continue;
				}
								
				
				int own = option.GetPermill( type ).RawValue;
				int equipAdditional = additional.GetPermill( type ).RawValue;
				int potentialAdditional = potential.GetPermill( type ).RawValue;
				int labelAdditional = label.GetPermill( type ).RawValue;
				
				// 텍스트 처리
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelContainer.SearchCode( type.ToString() );
			
				int potentialIndex = 0;
				if(info.ItemFeature != null && info.ItemFeature.Equip != null) {
					foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
						potentialIndex++;
						Logic.NTable.NFlyweight.NItem.Option.Flyweight potentialFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( kv.Key );
						// Same slot search as the integer loop, but only Permill entries can
						// match. Entries of other kinds still advance the counter.
						if(potentialFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Permill) {
							continue;
						}
						
						EPermill potentialType = (EPermill) Enum.Parse( typeof( EPermill ), potentialFlyweight.Code.Value );
						if(type == potentialType) {
							break;
						}
					}
				}
				
				ValueData valueData = new ValueData( type.ToString(), flyweight, own, equipAdditional, potentialAdditional, labelAdditional, EValueDataType.Permill, potentialIndex );
				info.InsertOptionTree( valueData );
			}


			// Boolean flags are read only from the base option; additional, potential and label
			// flags are ignored.
			foreach(System.Object o in Enum.GetValues( typeof( EBoolean ) )) {
				EBoolean type = (EBoolean) o;
				if(type.Equals( EBoolean.__MAX__ )) {
					continue;
				}
														
				bool value = option.GetBoolean( type );
				// Only true flags produce a row, so unlike the numeric types, an item can have no
				// Boolean rows at all.
				if(value == false) {
					continue;
				}
				
				DescriptionData valueData = new DescriptionData( type.ToString(), EDescriptionDataType.NormalInfo );
				info.InsertOptionTree( valueData );
			}
		}
		
		
		
		/// <summary>
		/// Same walk as optionSetting, but over a single set tier's option. Only the own column
		/// carries a value, and the other three are passed as zero. Rows go through
		/// WritePetSetOption under petSetOptionIndex, which the caller fills with the tier's Count.
		/// </summary>
		private static void optionSetting_PetSet( Info info, int petSetOptionIndex, Option option )
		{
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

			foreach(System.Object o in Enum.GetValues( typeof( EInteger ) )) {
				EInteger type = (EInteger) o;
				if(type.Equals( EInteger.__MAX__ )) {
					continue;
				}
				
				// 값 처리
				int own = option.GetInteger( type );
				
				// 텍스트 처리
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelContainer.SearchCode( type.ToString() );
				
				// potentialIndex is derived the same way as in optionSetting, from the item's
				// equipment potential tree. It is 0 when the item has no equipment feature data.
				int potentialIndex = 0;
				if(info.ItemFeature != null && info.ItemFeature.Equip != null) {
					foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
						potentialIndex++;
						Logic.NTable.NFlyweight.NItem.Option.Flyweight potentialFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( kv.Key );
						if(potentialFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Integer) {
							continue;
						}
						
						EInteger potentialType = (EInteger) Enum.Parse( typeof( EInteger ), potentialFlyweight.Code.Value );
						if(type == potentialType) {
							break;
						}
					}
				}
				
				ValueData valueData = new ValueData( type.ToString(), flyweight, own, 0, 0, 0, EValueDataType.Integer, potentialIndex );
				info.WritePetSetOption( petSetOptionIndex, valueData );
			}
		
		
			foreach(System.Object o in Enum.GetValues( typeof( EPercent ) )) {
				EPercent type = (EPercent) o;
				if(type.Equals( EPercent.__MAX__ )) {
					continue;
				}
				
				// Only the set tier's own percent value is read; there are no additional,
				// potential or label sources here.
				int own = option.GetPercent(type).RawValue;
				
				// 텍스트 처리
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelContainer.SearchCode( type.ToString() );
			
				int potentialIndex = 0;
				if(info.ItemFeature != null && info.ItemFeature.Equip != null) {
					foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
						potentialIndex++;
						Logic.NTable.NFlyweight.NItem.Option.Flyweight potentialFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( kv.Key );
						if(potentialFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Percent) {
							continue;
						}
						
						EPercent potentialType = (EPercent) Enum.Parse( typeof( EPercent ), potentialFlyweight.Code.Value );
						if(type == potentialType) {
							break;
						}
					}
				}
				
				ValueData valueData = new ValueData( type.ToString(), flyweight, own, 0, 0, 0, EValueDataType.Percent, potentialIndex );
				info.WritePetSetOption( petSetOptionIndex, valueData );
			}

				
			foreach(System.Object o in Enum.GetValues( typeof( EPermill ) )) {
				EPermill type = (EPermill) o;
				if(type.Equals( EPermill.__MAX__ )) {
					continue;
				}
								
				
				// Only the set tier's own permill value is read; there are no additional,
				// potential or label sources here.
				int own = option.GetPermill( type ).RawValue;
				
				// 텍스트 처리
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelContainer.SearchCode( type.ToString() );
			
				int potentialIndex = 0;
				if(info.ItemFeature != null && info.ItemFeature.Equip != null) {
					foreach(var kv in info.ItemFeature.Equip.PotentialOptionTree) {
						potentialIndex++;
						Logic.NTable.NFlyweight.NItem.Option.Flyweight potentialFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( kv.Key );
						if(potentialFlyweight.SortType != Logic.NTable.NFlyweight.NItem.Option.Type.Permill) {
							continue;
						}
						
						EPermill potentialType = (EPermill) Enum.Parse( typeof( EPermill ), potentialFlyweight.Code.Value );
						if(type == potentialType) {
							break;
						}
					}
				}
				
				ValueData valueData = new ValueData( type.ToString(), flyweight, own, 0, 0, 0, EValueDataType.Permill, potentialIndex );
				info.WritePetSetOption( petSetOptionIndex, valueData );
			}


			// As in optionSetting, only flags that are true in the set tier's option produce a
			// description row for that tier.
			foreach(System.Object o in Enum.GetValues( typeof( EBoolean ) )) {
				EBoolean type = (EBoolean) o;
				if(type.Equals( EBoolean.__MAX__ )) {
					continue;
				}
														
				bool value = option.GetBoolean( type );
				if(value == false) {
					continue;
				}
				
				DescriptionData valueData = new DescriptionData( type.ToString(), EDescriptionDataType.NormalInfo );
				info.WritePetSetOption( petSetOptionIndex, valueData );
			}
		}
		#endregion
	}
}
