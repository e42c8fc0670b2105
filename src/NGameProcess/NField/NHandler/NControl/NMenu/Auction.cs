using System.Collections.Generic;
using UnityEngine;
using NBase.NProcess;
using NGameObject.NObject.NControl;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;

using Logic.NFeature;

using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NItem.Equipment.Gear.Suit;
using GearFlyweight = Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight;
using EGearClass = Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.PartsClass.EClass;
using PetFlyweight = Logic.NTable.NFlyweight.NItem.Equipment.Pet.Pet.Flyweight;
using EPetPartsClass = Logic.NTable.NFlyweight.NItem.Equipment.Pet.Pet.Flyweight.PartsClass.EClass;
using EGearPutSpot = Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.EPutSpot;

using PlayerProperty = Logic.NTable.NDynamic.Unit.Property.Serialized;
using PropertySkill = Logic.NTable.NDynamic.Skill.Property.Active.Skill;

using EquipmentFlyweightContainerKey = System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.PartsClass.EClass, Logic.NTable.NFlyweight.NItem.Equipment.Gear.Gear.Flyweight.EPutSpot>;


namespace NGameProcess.NField.NHandler.NControl.NMenu
{
	/// <summary>
	/// Handler for the auction menu button.
	/// </summary>
	public class Auction : NBase.NObject.IHandler
	{
		public Auction()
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
		/// The auction screen opens through a send request. This handler only starts it.
		/// </summary>
		public void OnUp()
		{
            NFunction.Auction.OpenAuctionSend();
        }
	}
}
