/*
 * Collects the display entries for one item, keyed by code, and can compare them against another
 * item's entries. Write fills the full tree and, for main options, a main-option subset;
 * WritePetSetOption fills groups keyed by pet set index; Search and SearchPetSetOption read them
 * back. NewCompare only sees codes present in both instances when it runs, so both should be
 * filled first. Enumerating an instance walks the full tree, main options included.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameObject.NObject.NField.NControl.NItemInfoPopup
{
	public class ItemInfo : IEnumerable, IEnumerable<KeyValuePair<string, IData>>
	{
		private bool isCompared;
		private int count;
		private BinaryFlyweight flyweight;
		private Logic.NFeature.Item item;
		private Dictionary<string, IData> newMainOptionTree;
		private Dictionary<string, IData> newTree;
		private Dictionary<int, PetSetData> petSetTree;

		public bool IsCompared
		{
			get
			{
				return this.isCompared;
			}
		}

		public int Count
		{
			get
			{
				return this.count;
			}
		}

		public BinaryFlyweight Flyweight
		{
			get
			{
				return this.flyweight;
			}
		}

		public Logic.NFeature.Item Item
		{
			get
			{
				return this.item;
			}
		}

		public Dictionary<string, IData> NewMainOptionTree
		{
			get
			{
				return this.newMainOptionTree;
			}
		}

		public Dictionary<string, IData> NewTree
		{
			get
			{
				return this.newTree;
			}
		}

		public Dictionary<int, PetSetData> PetSetTree
		{
			get
			{
				return this.petSetTree;
			}
		}

		public ItemInfo(BinaryFlyweight flyweight, int count)
		{
			this.isCompared = false;
			this.count = count;
			this.flyweight = flyweight;
			this.newMainOptionTree = new Dictionary<string, IData>();
			this.newTree = new Dictionary<string, IData>();
			this.petSetTree = new Dictionary<int, PetSetData>();
		}

		/// <summary>
		/// Takes the flyweight from the item's base, so both constructors leave Flyweight set, but
		/// only this one sets Item.
		/// </summary>
		public ItemInfo(Logic.NFeature.Item item, int count)
		{
			this.isCompared = false;
			this.item = item;
			this.count = count;
			BinaryFlyweight flyweight = item.Base.Flyweight;
			this.flyweight = flyweight;
			this.newMainOptionTree = new Dictionary<string, IData>();
			this.newTree = new Dictionary<string, IData>();
			this.petSetTree = new Dictionary<int, PetSetData>();
		}

		/// <summary>
		/// Returns false and changes nothing when the code is already in the full tree, so a
		/// duplicate never reaches the main-option subset either; a main option is stored in both
		/// dictionaries.
		/// </summary>
		public bool Write(IData info, bool isMainOption)
		{
			if (this.newTree.ContainsKey(info.Code))
			{
				return false;
			}

			if (isMainOption)
				this.newMainOptionTree.Add(info.Code, info);
			this.newTree.Add(info.Code, info);
			return true;
		}

		public bool Search(string code, out IData info)
		{
			if (!this.newTree.ContainsKey(code)) 
			{
				info = null;
				return false;
			}

			info = this.newTree[code];
			return true;
		}

		/// <summary>
		/// Creates the group for an index on its first write. Returns false only when the code
		/// already exists in that index's group, so the same code may appear under different
		/// indices.
		/// </summary>
		public bool WritePetSetOption(int petSetOptionIndex, IData info)
		{
			PetSetData petSetData = null;
			
			if (this.petSetTree.TryGetValue(petSetOptionIndex, out petSetData))
			{
				if (petSetData.PetSetOptionTree.ContainsKey(info.Code))
				{
					return false;
				}

				petSetData.PetSetOptionTree.Add(info.Code, info);
				return true;
			}
			else
			{
				petSetData = new PetSetData();
				petSetData.PetSetOptionTree.Add(info.Code, info);
				this.petSetTree.Add(petSetOptionIndex, petSetData);
				return true;
			}
		}

		public bool SearchPetSetOption(int petSetOptionIndex, string code, out IData info)
		{
			PetSetData petSetData = null;

			if (!this.petSetTree.TryGetValue(petSetOptionIndex, out petSetData))
			{
				info = null;
				return false;
			}

			if (!petSetData.PetSetOptionTree.TryGetValue(code, out info))
			{
				info = null;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets, on each value entry here, its CombineValue minus the matching entry's CombineValue
		/// in compared; e.g. 120 here against 100 there gives 20. Description entries and codes
		/// absent from compared keep whatever compared value they had, and IsCompared becomes true
		/// even when nothing matches.
		/// </summary>
		public void NewCompare(ItemInfo compared)
		{
			this.isCompared = true;

			foreach (KeyValuePair<string, IData> pair in newTree)
			{
				string code = pair.Key;
				IData newData = pair.Value;

				if (newData.Type == EDataType.Description)
				{
					continue;
				}

				IData data;
				bool exist = compared.Search(code, out data);

				if (!exist)
				{
					continue;
				}

				ValueData newValueData = newData as ValueData;
				ValueData comparedData = data as ValueData;

				newValueData.SetComparedValue(newValueData.CombineValue - comparedData.CombineValue);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.newTree.GetEnumerator();
		}

		public IEnumerator<KeyValuePair<string, IData>> GetEnumerator()
		{
			return this.newTree.GetEnumerator();
		}

		public class PetSetData
		{
			private Dictionary<string, IData> petSetOptionTree = new Dictionary<string,IData>();

			public Dictionary<string, IData> PetSetOptionTree
			{
				get
				{
					return this.petSetOptionTree;
				}
			}

			public PetSetData()
			{
			}
		}
	}
}
