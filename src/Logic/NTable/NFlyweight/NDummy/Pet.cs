/*
 * Describes a pet's table data in two forms: an editable Flyweight built from named fields with
 * defaults and nullable references, and a compact BinaryFlyweight filled from a stream.
 * BinaryFlyweight.Serialize writes a Flyweight in a fixed field order, and Deserialize reads that
 * same order back, so the two must change together. References travel as ushort indices. The
 * binary side keeps these indices and resolves them later: tag, equip code and set option resolve
 * lazily in property getters, and pet items resolve eagerly in OnAfterLink. Flyweight.OnAfterLink
 * dereferences linked skill and equip code targets, so it needs those references already resolved.
 */
namespace Logic.NTable.NFlyweight.NDummy
{
	using System;
	using System.Collections.Generic;
	using Logic.NTable.NFlyweight.NBattle.NSkill;
	using Logic.NTable.NFlyweight.NItem;
	using Logic.NTable.NSubFlyweight;
	using Swift.Infra.IO;
	using Swift.Infra.NFlyweight;
	public class Pet
	{
		/// <summary>
		/// Two flags, both defaulting to false; BinaryFunction writes and reads them in the order
		/// Buff, then BuffPotion.
		/// </summary>
		public class Function : SubFlyweight
		{
			public Bool Buff;
			public Bool BuffPotion;
			public Function(string name, AFlyweight flyweight)
				: base(name, flyweight)
			{
				this.Buff = new Bool("Buff", this);
				this.BuffPotion = new Bool("BuffPotion", this);
				this.Buff.SetDefault(false);
				this.BuffPotion.SetDefault(false);
			}
		}
		public class Flyweight : SubFlyweight
		{
			public Actor.Flyweight Actor;
			public Elements<Pet.Flyweight.SkillSetElement> SkillSet;
			public Text Type;
			public Bool AutoHpPotion;
			public Bool AutoMpPotion;
			/// <summary>
			/// These three references are made nullable in the constructor; Serialize writes index
			/// 0 for any of them that has no target.
			/// </summary>
			public CodeRef<NBattle.Tag.Flyweight> PreventCallPetBuffTag;
			public CodeRef<PetEquipCode.Flyweight> EquipCode;
			public Pet.Function Function;
			public CodeRef<PetSetOption.Flyweight> PetSetOption;
			/// <summary>
			/// Used as a set, with each item stored as both key and value; Serialize writes the
			/// Index of each value in dictionary enumeration order.
			/// </summary>
			public Dictionary<Item.Flyweight, Item.Flyweight> PetItemTree
			{
				get;
				private set;
			}
			public Flyweight(string name, AFlyweight flyweight)
				: base(name, flyweight)
			{
				this.Actor = new Actor.Flyweight("Actor", this);
				this.SkillSet = new Elements<Pet.Flyweight.SkillSetElement>("SkillSet", this);
				this.Type = new Text("Type", this);
				this.AutoHpPotion = new Bool("AutoHpPotion", this);
				this.AutoMpPotion = new Bool("AutoMpPotion", this);
				this.PreventCallPetBuffTag = new CodeRef<NBattle.Tag.Flyweight>("PreventCallPetBuffTag", this);
				this.EquipCode = new CodeRef<PetEquipCode.Flyweight>("EquipCode", this);
				this.Function = new Pet.Function("Function", this);
				this.PetSetOption = new CodeRef<PetSetOption.Flyweight>("PetSetOption", this);
				// Only these flags get defaults; the other fields carry no default here.
				this.AutoHpPotion.SetDefault(false);
				this.AutoMpPotion.SetDefault(false);
				this.PreventCallPetBuffTag.SetNullable();
				this.EquipCode.SetNullable();
				this.PetSetOption.SetNullable();
				this.PetItemTree = new Dictionary<Item.Flyweight, Item.Flyweight>();
			}
			/// <summary>
			/// Needs the owning dummy so it can register it with the equip code; the skill walk and
			/// the registration are independent of each other.
			/// </summary>
			public void OnAfterLink(Dummy.Flyweight owner)
			{
				foreach (Pet.Flyweight.SkillSetElement skillSet in this.SkillSet)
				{
					foreach (Pet.Flyweight.SkillInfoElement skillInfo in skillSet.SkillInfo)
					{
						// Walks each skill chain through nextFlyweight, clearing IsUserUseSkill on
						// every node; a chain of three linked skills gets all three cleared. A
						// null starting target ends the loop at once.
						for (Skill.Flyweight flyweight = skillInfo.Flyweight.Flyweight; flyweight != null; flyweight = flyweight.nextFlyweight)
						{
							flyweight.IsUserUseSkill = false;
						}
					}
				}
				// The ContainsKey check keeps Dictionary.Add from throwing when the same owner is
				// registered twice.
				if (this.EquipCode.Flyweight != null && !this.EquipCode.Flyweight.DummyTree.ContainsKey(owner))
				{
					this.EquipCode.Flyweight.DummyTree.Add(owner, owner);
				}
			}
			public class SkillInfoElement : AElement
			{
				public CodeRef<Skill.Flyweight> Flyweight;
				public SkillInfoElement()
				{
					this.Flyweight = new CodeRef<Skill.Flyweight>("Flyweight", this);
				}
			}
			public class SkillSetElement : AElement
			{
				public Integer Index;
				public Elements<Pet.Flyweight.SkillInfoElement> SkillInfo;
				public SkillSetElement()
				{
					this.Index = new Integer("Index", this);
					this.SkillInfo = new Elements<Pet.Flyweight.SkillInfoElement>("SkillInfo", this);
				}
			}
		}
		/// <summary>
		/// Runtime form produced by Deserialize; reference fields hold raw indices until they are
		/// resolved.
		/// </summary>
		public class BinaryFlyweight
		{
			public bool Null;
			public Actor.BinaryFlyweight Actor = new Actor.BinaryFlyweight();
			public List<Pet.BinaryFlyweight.SkillSetElement> SkillSet = new List<Pet.BinaryFlyweight.SkillSetElement>();
			public string Type;
			public bool AutoHpPotion;
			public bool AutoMpPotion;
			public ushort PreventCallPetBuffTagIndex;
			/// <summary>
			/// Cache for the PreventCallPetBuffTag getter; it stays null until the first successful
			/// lookup.
			/// </summary>
			public NBattle.Tag.BinaryFlyweight preventCallPetBuffTag;
			public ushort EquipCodeHandleIndex;
			public PetEquipCode.BinaryFlyweight equipCode;
			public List<ushort> PetItemIndexList = new List<ushort>();
			public Dictionary<Item.BinaryFlyweight, Item.BinaryFlyweight> PetItemTree = new Dictionary<Item.BinaryFlyweight, Item.BinaryFlyweight>();
			public Pet.BinaryFlyweight.BinaryFunction Function = new Pet.BinaryFlyweight.BinaryFunction();
			/// <summary>
			/// Private, and set only by Deserialize through an out argument; callers read the
			/// resolved value through the PetSetOption property.
			/// </summary>
			private ushort PetSetOptionIndex;
			private PetSetOption.BinaryFlyweight petSetOption;
			public NBattle.Tag.BinaryFlyweight PreventCallPetBuffTag
			{
				get
				{
					// TryGetValue leaves the field null on a miss, so a missing index is looked up
					// again on every access. Index 0, which Serialize writes for an absent
					// reference, yields null unless the table holds that key.
					if (this.preventCallPetBuffTag == null)
					{
						NBattle.Tag.Static.Instance.HandleIndexTree.TryGetValue(this.PreventCallPetBuffTagIndex, out this.preventCallPetBuffTag);
					}
					return this.preventCallPetBuffTag;
				}
			}
			public PetEquipCode.BinaryFlyweight EquipCode
			{
				get
				{
					if (this.equipCode == null)
					{
						PetEquipCode.Static.Instance.IndexContainer.TryGetValue(this.EquipCodeHandleIndex, out this.equipCode);
					}
					return this.equipCode;
				}
			}
			public PetSetOption.BinaryFlyweight PetSetOption
			{
				get
				{
					if (this.petSetOption == null)
					{
						NItem.PetSetOption.Static.Instance.HandleIndexTree.TryGetValue(this.PetSetOptionIndex, out this.petSetOption);
					}
					return this.petSetOption;
				}
			}
			/// <summary>
			/// Stream order: null flag, Type, AutoHpPotion, AutoMpPotion, tag index, equip code
			/// index, Actor, skill sets, pet items, Function, set option index. A null pet writes
			/// only its flag.
			/// </summary>
			public static void Serialize(Pet.Flyweight flyweight, AWriter writer)
			{
				var @null = flyweight.Null;
				writer.Write(@null);
				if (@null)
				{
					return;
				}
				string type = flyweight.Type.Value;
				var autoHpPotion = flyweight.AutoHpPotion.Value;
				var autoMpPotion = flyweight.AutoMpPotion.Value;
				// An absent reference is encoded as 0.
				var preventCallPetBuffTagIndex = flyweight.PreventCallPetBuffTag.Flyweight == null ? (ushort)0 : flyweight.PreventCallPetBuffTag.Flyweight.HandleIndex;
				var equipCodeHandleIndex = flyweight.EquipCode.Flyweight == null ? (ushort)0 : flyweight.EquipCode.Flyweight.HandleIndex;
				writer.Write(type);
				writer.Write(autoHpPotion);
				writer.Write(autoMpPotion);
				writer.Write(preventCallPetBuffTagIndex);
				writer.Write(equipCodeHandleIndex);
				Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.Serialize(flyweight.Actor, writer);
				int skillSetCount = flyweight.SkillSet.Count;
				writer.Write(skillSetCount);
				// Each skill set is written as its Index, a count, then one ushort per skill; for
				// example, a set with two skills takes int, int, ushort, ushort.
				foreach (var skillSetElement in flyweight.SkillSet)
				{
					int skillSetIndex = skillSetElement.Index.Value;
					writer.Write(skillSetIndex);
					int skillInfoCount = skillSetElement.SkillInfo.Count;
					writer.Write(skillInfoCount);
					foreach (var skillInfoElement in skillSetElement.SkillInfo)
					{
						// Skills are written by their Index value, not by a handle index.
						ushort skillIndex = skillInfoElement.Flyweight.Flyweight.Index.Value;
						writer.Write(skillIndex);
					}
				}
				int petItemCount = flyweight.PetItemTree.Count;
				writer.Write(petItemCount);
				foreach (var petItemElement in flyweight.PetItemTree)
				{
					ushort petItemIndex = petItemElement.Value.Index.Value;
					writer.Write(petItemIndex);
				}
				Pet.BinaryFlyweight.BinaryFunction.Serialize(flyweight.Function, writer);
				// Written last, so Deserialize reads it last.
				ushort petSetOptionIndex = 0;
				if (flyweight.PetSetOption.Flyweight != null)
				{
					petSetOptionIndex = flyweight.PetSetOption.Flyweight.HandleIndex;
				}
				writer.Write(petSetOptionIndex);
			}
			/// <summary>
			/// Mirrors Serialize step by step. Pet item indices go into PetItemIndexList, and skill
			/// indices go into SkillIndexInfo; neither is resolved here.
			/// </summary>
			public static void Deserialize(Pet.BinaryFlyweight flyweight, AReader reader)
			{
				bool @null;
				reader.Read(out @null);
				flyweight.Null = @null;
				if (flyweight.Null)
				{
					return;
				}
				string type;
				reader.Read(out type);
				bool autoHpPotion;
				reader.Read(out autoHpPotion);
				bool autoMpPotion;
				reader.Read(out autoMpPotion);
				ushort preventCallPetBuffTagIndex;
				reader.Read(out preventCallPetBuffTagIndex);
				ushort equipCodeIndex;
				reader.Read(out equipCodeIndex);
				flyweight.Type = type;
				flyweight.AutoHpPotion = autoHpPotion;
				flyweight.AutoMpPotion = autoMpPotion;
				flyweight.PreventCallPetBuffTagIndex = preventCallPetBuffTagIndex;
				flyweight.EquipCodeHandleIndex = equipCodeIndex;
				Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.Deserialize(flyweight.Actor, reader);
				int skillSetCount;
				reader.Read(out skillSetCount);
				for (int skillSetIndex = 0; skillSetIndex < skillSetCount; skillSetIndex++)
				{
					Pet.BinaryFlyweight.SkillSetElement skillSetElement = new Pet.BinaryFlyweight.SkillSetElement();
					int index;
					reader.Read(out index);
					skillSetElement.Index = index;
					int skillInfoCount;
					reader.Read(out skillInfoCount);
					for (int skillInfoIndex = 0; skillInfoIndex < skillInfoCount; skillInfoIndex++)
					{
						ushort skillIndexInfo;
						reader.Read(out skillIndexInfo);
						skillSetElement.SkillIndexInfo.Add(skillIndexInfo);
					}
					flyweight.SkillSet.Add(skillSetElement);
				}
				int petItemCount;
				reader.Read(out petItemCount);
				for (int i = 0; i < petItemCount; i++)
				{
					ushort petItemIndex;
					reader.Read(out petItemIndex);
					flyweight.PetItemIndexList.Add(petItemIndex);
				}
				Pet.BinaryFlyweight.BinaryFunction.Deserialize(flyweight.Function, reader);
				// Only the index is stored; petSetOption stays null, so the getter resolves it on
				// first access.
				reader.Read(out flyweight.PetSetOptionIndex);
			}
			/// <summary>
			/// Resolves each stored pet item index through the item table and fills PetItemTree. It
			/// must run after Deserialize and only once, because the list is cleared and set to
			/// null afterwards.
			/// </summary>
			public void OnAfterLink()
			{
				foreach (var petItemIndex in this.PetItemIndexList)
				{
					Item.BinaryFlyweight petItem = Item.Static.Instance.BinaryContainer.SearchIndex(petItemIndex);

					// Dictionary.Add throws if the same item index appears twice in the list.
					this.PetItemTree.Add(petItem, petItem);
				}
				this.PetItemIndexList.Clear();
				this.PetItemIndexList = null;
			}
			public class BinaryFunction
			{
				public bool Buff;
				public bool BuffPotion;
				public static void Serialize(Pet.Function flyweight, AWriter writer)
				{
					bool buff = flyweight.Buff.Value;
					bool buffPotion = flyweight.BuffPotion.Value;
					writer.Write(buff);
					writer.Write(buffPotion);
				}
				public static void Deserialize(Pet.BinaryFlyweight.BinaryFunction flyweight, AReader reader)
				{
					bool buff;
					reader.Read(out buff);
					bool buffPotion;
					reader.Read(out buffPotion);
					flyweight.Buff = buff;
					flyweight.BuffPotion = buffPotion;
				}
			}
			/// <summary>
			/// SkillIndexInfo holds raw skill indices in stream order; SkillInfo is for resolved
			/// skills and is not filled by Deserialize.
			/// </summary>
			public class SkillSetElement : AElement
			{
				public int Index;
				public List<ushort> SkillIndexInfo = new List<ushort>();
				public List<Skill.BinaryFlyweight> SkillInfo = new List<Skill.BinaryFlyweight>();
			}
		}
	}
}
