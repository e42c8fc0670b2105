/*
 * Holds a pet item's level row and experience, plus optional pet equipment with its level row and
 * the stat option that level grants. The constructor reads four values in order and resolves them
 * against the pet level, item and pet-equip level tables. SetEquipItemLevel chooses which option
 * of the level row applies from the equipped item's usable option, so the item must be set before
 * its level. SetEquipItem does both steps in that order. Serialize writes the pet level and, when
 * they are present, the equipment indexes.
 */
namespace Logic.NFeature.NItem {
	#region Inner Classes

	using System;
	using System.Xml;
	using Swift.Infra;
	using Swift.Infra.IO;
	using Logic.NTable.NSubFlyweight;

	#endregion

	public class Pet {
		private Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight petLevel;
		private int petExp;

		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight equipItemFlyweight;
		private Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight equipItemLevel;

		private Option equipItemLevelOption;

		public Pet(AReader reader) {
			const bool BOOL = true;
			bool __brv;

			// 펫 레벨
			__brv = reader.Read(out ushort petLevelIndex);
			__brv = reader.Read(out this.petExp);
			
			// 펫이퀴프 아이템의 인덱스
			__brv = reader.Read(out ushort itemIndex);
			
			// 펫이퀴프 아이템의 장착 레벨
			__brv = reader.Read(out ushort itemLevel);
			
			Trace.Assert(BOOL == __brv);
			
			this.petLevel = Logic.NTable.NFlyweight.NItem.PetLevel.Static.Instance.Container.SearchIndex(petLevelIndex);

			// An item index of 0 means no equipment; the level value is then read but ignored.
			if (itemIndex != 0)
			{
				this.equipItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
			}
			
			// The level is applied only when the item lookup found a row and the level lookup also
			// succeeds; otherwise the equipment level and its option stay null.
			if (this.equipItemFlyweight != null)
			{
				var _itemLevel =
					Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(itemLevel);

				if (_itemLevel != null)
				{
					this.SetEquipItemLevel(_itemLevel);
				}
					
			}
		}

		public void SetEquipItem(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight levelFlyweight) {
			this.equipItemFlyweight = itemFlyweight;
			this.SetEquipItemLevel(levelFlyweight);
		}

		/// <summary>
		/// Example: an item whose usable option is StatDefense gets levelFlyweight.DefenseOption. A
		/// usable option other than the four stats leaves the option null.
		/// </summary>
		public void SetEquipItemLevel(Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight levelFlyweight) {
			Trace.Assert(null != this.equipItemFlyweight);

			this.equipItemLevel = levelFlyweight;
			this.equipItemLevelOption = null;

			if (equipItemFlyweight.PetEquip.UsableOption == Option.Type.EInteger.StatAttack) {
				this.equipItemLevelOption = levelFlyweight.AttackOption;
			} else if (equipItemFlyweight.PetEquip.UsableOption == Option.Type.EInteger.StatDefense) {
				this.equipItemLevelOption = levelFlyweight.DefenseOption;
			} else if (equipItemFlyweight.PetEquip.UsableOption == Option.Type.EInteger.StatHealth) {
				this.equipItemLevelOption = levelFlyweight.HealthOption;
			} else if (equipItemFlyweight.PetEquip.UsableOption == Option.Type.EInteger.StatMana) {
				this.equipItemLevelOption = levelFlyweight.ManaOption;
			}
		}

		public void ClearEquipItem() {
			this.equipItemFlyweight = null;
			this.equipItemLevel = null;

			this.equipItemLevelOption = null;
		}

		public Option GetEquipItemLevelOption() {
			return this.equipItemLevelOption;
		}

		public Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight PetLevel {
			get { return this.petLevel; }
			set { this.petLevel = value; }
		}

		public int PetExp {
			get { return this.petExp; }
			set { this.petExp = value; }
		}

		public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight EquipItemFlyweight {
			get { return this.equipItemFlyweight; }
		}

		public Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight EquipItemLevel {
			get { return this.equipItemLevel; }
		}

		public void Serialize(XmlWriter xmlWriter) {
			using (XmlFormatter serializer = new XmlFormatter(xmlWriter, this)) {
				serializer.Write("petLevel", this.petLevel.Index.Value);
				// When nothing is equipped, the equipment elements are left out instead of being
				// written empty.
				if (null != this.equipItemFlyweight) {
					serializer.Write("equipItemIndex", this.equipItemFlyweight.Index);
				}
				if (null != this.equipItemLevel) {
					serializer.Write("equipItemLevel", this.equipItemLevel.Index.Value);
				}
			}
		}
	}
}
