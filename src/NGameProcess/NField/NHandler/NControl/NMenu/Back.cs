using Logic.NTable.NFlyweight.NItem.Equipment;
using NBase.NProcess;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;
using UnityEngine;

using Logic.NFeature;

using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NItem.Equipment.Gear.Suit;
using GearFlyweight = Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight;
using EGearClass = Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.PartsClass.EClass;
using EPetPartsClass = Logic.NTable.NFlyweight.NItem.Equipment.Pet.Pet.Flyweight.PartsClass.EClass;
using EGearPutSpot = Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.EPutSpot;

using PropertySkill = Logic.NTable.NDynamic.Skill.Property.Active.Skill;

using EquipmentFlyweightContainerKey = System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.PartsClass.EClass, Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.EPutSpot>;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
	/// <summary>
	/// Handler for the menu back button.
	/// </summary>
	public class Back : NBase.NObject.IHandler
	{
		public Back()
		{
			
		}

		public void OnDown()
		{
			
		}

		public void OnLongDown()
		{
			
		}

		public void OnHover()
		{
			
		}

		/// <summary>
		/// Disable(false) closes the menu. The Bag and CrystalShop handlers pass true instead.
		/// </summary>
		public void OnUp()
		{
			NFunction.NUI.Menu.Disable(false);	
		}
	}
}
