/*
 * Holds what an item popup needs for one item: the popup, contents and button kinds, context data
 * from the screen that opened it, and the item's options in tables keyed by code. Options are
 * added through insert and write methods that refuse duplicate codes, and are looked up by code.
 * Compare, called with another item's info, stores on each matching value option the difference
 * between the two combined values.
 */
using Logic.NTable.NFlyweight.NItem;
using System.Collections.Generic;

namespace NGameObject.NControl.NItemPopup.NData
{
    public class Info
    {
        /// <summary>
        /// The main tree and the plain option tree are separate dictionaries, so a code can appear
        /// in both. Only OptionTree takes part in SearchOptionTree and Compare.
        /// </summary>
        public Dictionary<string, NOptionData.IOptionData> MainOptionTree = new Dictionary<string, NOptionData.IOptionData>();
        public Dictionary<string, NOptionData.IOptionData> OptionTree = new Dictionary<string, NOptionData.IOptionData>();
        /// <summary>
        /// Pet set options are grouped by pet set option index, and each group is keyed again by
        /// option code.
        /// </summary>
        public Dictionary<int, PetSetData> PetSetTree = new Dictionary<int, PetSetData>();

        /// <summary>
        /// Count starts at 1. When an item feature is given, Count takes the stack count of a
        /// normal item, or else the count of an equipment item. A feature with neither keeps 1.
        /// </summary>
        public Info(Types.InfoType infoType, Types.ContentsType contentsType, Types.ButtonType buttonType, ContentsData contentsData, Logic.NFeature.Item itemFeature, Item.BinaryFlyweight itemFlyweight)
        {
            this.MainOptionTree.Clear();
            this.OptionTree.Clear();
            this.PetSetTree.Clear();

            this.InfoType = infoType;
            this.ContentsType = contentsType;
            this.ButtonType = buttonType;

            this.ContentsData = contentsData;
            this.ItemFeature = itemFeature;
            this.ItemFlyweight = itemFlyweight;

            this.Count = 1;
            this.IsCompared = false;

            if (itemFeature != null)
            {
                int count = 1;

                if (itemFeature.Normal != null)
                {
                    count = itemFeature.Normal.StackCount;
                }
                else if (itemFeature.Equip != null)
                {
                    count = itemFeature.Equip.Count;
                }

                this.Count = count;
            }
        }

        public Types.InfoType InfoType { get; private set; }
        public Types.ContentsType ContentsType { get; private set; }
        public Types.ButtonType ButtonType { get; private set; }

        public ContentsData ContentsData { get; private set; }
        public Logic.NFeature.Item ItemFeature { get; private set; }
        public Item.BinaryFlyweight ItemFlyweight { get; private set; }
        public int Count { get; private set; }
        public bool IsCompared { get; private set; }

        #region ContentsData
        /// <summary>
        /// Each overload fills one slot of ContentsData, first creating an empty ContentsData if
        /// the constructor was given null. Other slots keep their values, so several overloads can
        /// be combined on one info.
        /// </summary>
        public void SetContentsData(ContentsData.AuctionSearchItemSelectData auctionSearchItemSelect) {
            if(this.ContentsData == null) {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.AuctionSearchItemSelect = auctionSearchItemSelect;
        }

        public void SetContentsData(ContentsData.ShopData shop) {
            if(this.ContentsData == null) {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.Shop = shop;
        }

        public void SetContentsData(ContentsData.StoreData store) {
            if(this.ContentsData == null) {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.Store = store;
        }

        public void SetContentsData(ContentsData.PeriodData period) {
            if(this.ContentsData == null) {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.Period = period;
        }

        public void SetContentsData(ContentsData.PackageItemDetailData packageItemDetail)
        {
            if(this.ContentsData == null)
            {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.PackageItemDetail = packageItemDetail;
        }

        public void SetContentsData(ContentsData.PetSlotSelectData petSlotSelect)
        {
            if(this.ContentsData == null)
            {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.PetSlotSelect = petSlotSelect;
        }

		public void SetContentsData(ContentsData.PetEquipUpgradeData petEquipUpgrade)
		{
			if(this.ContentsData == null)
			{
				this.ContentsData = new ContentsData();
			}

			this.ContentsData.PetEquipUpgrade = petEquipUpgrade;
		}
        
		public void SetContentsData(ContentsData.BoxData box)
		{
			if(this.ContentsData == null)
			{
				this.ContentsData = new ContentsData();
			}

			this.ContentsData.Box = box;
		}
        
		public void SetContentsData(ContentsData.PetEquipSlotSelectData petEquipSlotSelect)
		{
			if(this.ContentsData == null)
			{
				this.ContentsData = new ContentsData();
			}

			this.ContentsData.PetEquipSlotSelect = petEquipSlotSelect;
		}

        public void SetContentsData(ContentsData.PotentialReValuationChooseData potentialReValuationChooseData)
        {
            if(this.ContentsData == null)
            {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.PotentialReValuationChoose = potentialReValuationChooseData;
        }

        public void SetContentsData(ContentsData.PotentialReValuationCompleteData potentialReValuationComplete)
        {
            if(this.ContentsData == null)
            {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.PotentialReValuationComplete = potentialReValuationComplete;
        }

        public void SetContentsData(ContentsData.PotentialReValuationFailData potentialReValuationFail)
        {
            if(this.ContentsData == null)
            {
                this.ContentsData = new ContentsData();
            }

            this.ContentsData.PotentialReValuationFail = potentialReValuationFail;
        }

		public void SetContentsData(ContentsData.UpgradeData upgrade)
		{
			if(this.ContentsData == null)
			{
				this.ContentsData = new ContentsData();
			}

			this.ContentsData.Upgrade = upgrade;
		}
        #endregion ContentsData

        #region OptionsData
        /// <summary>
        /// Returns false and keeps the existing entry when the code is already present, instead of
        /// letting Dictionary.Add throw.
        /// </summary>
        public bool InsertMainOptionTree(NOptionData.IOptionData optionData)
        {
            bool bExist = this.MainOptionTree.ContainsKey(optionData.Code);
            if (bExist)
            {
                return false;
            }

            this.MainOptionTree.Add(optionData.Code, optionData);
            return true;
        }

        /// <summary>
        /// Same duplicate rule as InsertMainOptionTree, for the tree that Compare reads.
        /// </summary>
        public bool InsertOptionTree(NOptionData.IOptionData optionData)
        {
            bool bExist = this.OptionTree.ContainsKey(optionData.Code);
            if (bExist)
            {
                return false;
            }

            this.OptionTree.Add(optionData.Code, optionData);
            return true;
        }

        /// <summary>
        /// Returns false, with optionData null, when the code is missing.
        /// </summary>
        public bool SearchOptionTree(string code, out NOptionData.IOptionData optionData)
        {
            optionData = null;

            bool bExist = this.OptionTree.TryGetValue(code, out optionData);
            if (bExist == false)
            {
                return false;
            }

            return true;
        }

        #region PetSet
        /// <summary>
        /// The first write for an index creates its group holding this option. Later writes add to
        /// that group and return false for a code already in it. For example, writing one code
        /// twice to index 2 keeps the first option.
        /// </summary>
        public bool WritePetSetOption(int petSetOptionIndex, NOptionData.IOptionData optionData)
        {
            PetSetData petSetData = null;

            bool bExistData = this.PetSetTree.TryGetValue(petSetOptionIndex, out petSetData);
            if (bExistData == false)
            {
                petSetData = new PetSetData();

                petSetData.PetSetOptionTree.Add(optionData.Code, optionData);

                this.PetSetTree.Add(petSetOptionIndex, petSetData);

                return true;
            }

            bool bExistOption = petSetData.PetSetOptionTree.ContainsKey(optionData.Code);
            if (bExistOption)
            {
                return false;
            }

            petSetData.PetSetOptionTree.Add(optionData.Code, optionData);

            return true;
        }

        /// <summary>
        /// Fails when either the group index or the code within that group is missing. In that case
        /// optionData is null.
        /// </summary>
        public bool SearchPetSetOption(int petSetOptionIndex, string code, out NOptionData.IOptionData optionData)
        {
            optionData = null;

            PetSetData petSetData = null;

            bool bExistData = this.PetSetTree.TryGetValue(petSetOptionIndex, out petSetData);
            if (bExistData == false)
            {
                return false;
            }

            bool bExistOption = petSetData.PetSetOptionTree.TryGetValue(code, out optionData);
            if (bExistOption == false)
            {
                return false;
            }

            return true;
        }

        public class PetSetData
        {
            public Dictionary<string, NOptionData.IOptionData> PetSetOptionTree = new Dictionary<string, NOptionData.IOptionData>();
        }
        #endregion PetSet
        #endregion OptionData

        /// <summary>
        /// Marks this info as compared. For each value option in OptionTree whose code is also in
        /// the other info's OptionTree, it stores this combined value minus the other's. For
        /// example, 120 against 100 gives +20, and 80 against 100 gives -20. Description options
        /// and codes absent on the other side keep their earlier ComparedValue.
        /// </summary>
        public void Compare(Info compared)
        {
            this.IsCompared = true;

            foreach (KeyValuePair<string, NOptionData.IOptionData> item in this.OptionTree)
            {
                string code = item.Key;
                NOptionData.IOptionData optionData = item.Value;

                if (optionData.Type == NOptionData.EDataType.Description)
                {
                    continue;
                }

                NOptionData.IOptionData comparedOptionData;
                bool bExist = compared.SearchOptionTree(code, out comparedOptionData);
                if (bExist == false)
                {
                    continue;
                }

                // Every non-description entry is read as ValueData here. Options stored with any
                // Type other than Description are therefore expected to be ValueData.
                NOptionData.ValueData value = optionData as NOptionData.ValueData;
                NOptionData.ValueData comparedValue = comparedOptionData as NOptionData.ValueData;

                value.SetComparedValue(value.CombineValue - comparedValue.CombineValue);
            }
        }
    }
}
