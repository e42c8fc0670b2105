/*
 * Carries the feature-specific payload for an item popup, with one public field per feature. Each
 * field is a small nested holder class whose constructor copies its arguments into public fields.
 * Every field starts null, so a reader must treat any payload the opener did not fill in as
 * absent. BoxData's constructor takes no arguments, so its values can only come from assignment
 * after creation.
 */
namespace NGameObject.NControl.NItemPopup.NData {
    public class ContentsData {
        public AuctionSearchItemSelectData AuctionSearchItemSelect;
        public ShopData Shop;
        public StoreData Store;

        public PeriodData Period;
        public PackageItemDetailData PackageItemDetail;

        public PetSlotSelectData PetSlotSelect;

        public PetEquipUpgradeData PetEquipUpgrade;
        public PetEquipSlotSelectData PetEquipSlotSelect;

        public PotentialReValuationChooseData PotentialReValuationChoose;
        public PotentialReValuationCompleteData PotentialReValuationComplete;
        public PotentialReValuationFailData PotentialReValuationFail;

        public UpgradeData Upgrade;

        public BoxData Box;

        public class AuctionSearchItemSelectData {
            /// <summary>
            /// The auction entry the popup is focused on, stored exactly as given; a null argument
            /// stays null.
            /// </summary>
            public Logic.NFeature.NProperty.Auction.AuctionItem FocusAuctionItem;

            public AuctionSearchItemSelectData(Logic.NFeature.NProperty.Auction.AuctionItem focusAuctionItem) {
                this.FocusAuctionItem = focusAuctionItem;
            }
        }

        public class ShopData {
            public int Price;
            public int ShopIndex;

            public ushort Index;
            public ushort ListKeyIndex;
            public ulong ItemNo;
            public int StackCount;

            /// <summary>
            /// Optional table row for the shop entry. The constructor defaults it to null when the
            /// caller omits it, so readers must check it before use.
            /// </summary>
            public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item ShopItemFlyweight;

            public ShopData(int price, int shopIndex, ushort index, ushort listKeyIndex, ulong itemNo, int stackCount, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight = null) {
                Price = price;
                ShopIndex = shopIndex;

                Index = index;
                ListKeyIndex = listKeyIndex;
                ItemNo = itemNo;
                StackCount = stackCount;

                ShopItemFlyweight = shopItemFlyweight;
            }
        }

        public class StoreData {
            public Logic.NTable.NDynamic.CristalShop CristalShopFly;
            public Logic.NTable.NFlyweight.NStore.ProductList.Flyweight ProductListFlyweight;
            public int Cost;

            public StoreData(Logic.NTable.NDynamic.CristalShop cristalShopFly, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight, int cost) {
                this.CristalShopFly = cristalShopFly;
                this.ProductListFlyweight = productListFlyweight;
                this.Cost = cost;
            }
        }

        public class PeriodData {
            public Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight;

            public PeriodData(Logic.NTable.NFlyweight.NItem.Period.Flyweight periodFlyweight) {
                this.PeriodFlyweight = periodFlyweight;
            }
        }

        public class PackageItemDetailData {
            /// <summary>
            /// Same Period flyweight type as PeriodData, paired with a cost for the package detail
            /// view.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight;
            public int Cost;

            public PackageItemDetailData(Logic.NTable.NFlyweight.NItem.Period.Flyweight periodFlyweight, int cost) {
                this.PeriodFlyweight = periodFlyweight;
                this.Cost = cost;
            }
        }

        public class PetSlotSelectData {
            public ItemPopupPetSlotSelectPopup.EType SlotType;

            public PetSlotSelectData (ItemPopupPetSlotSelectPopup.EType slotType) {
                this.SlotType = slotType;
            }
        }

        public class PetEquipUpgradeData {
            public int EquipLevel;

            public PetEquipUpgradeData (int equipLevel) {
                this.EquipLevel = equipLevel;
            }
        }

        public class PetEquipSlotSelectData {
            public byte SlotIndex;

            public PetEquipSlotSelectData (byte slotIndex) {
                this.SlotIndex = slotIndex;
            }
        }

        public class PotentialReValuationChooseData {
            public Logic.NFeature.Item ValuedItem;
            /// <summary>
            /// Binary grade flyweight kept next to ValuedItem, so the choose popup receives both in
            /// one object.
            /// </summary>
            public Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight NewGradeFlyweight;

            public PotentialReValuationChooseData (Logic.NFeature.Item valuedItem, Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight) {
                this.ValuedItem = valuedItem;
                this.NewGradeFlyweight = newGradeFlyweight;
            }
        }

        public class PotentialReValuationCompleteData {
            public Logic.NFeature.Item ValuedItem;

            public PotentialReValuationCompleteData (Logic.NFeature.Item valuedItem) {
                this.ValuedItem = valuedItem;
            }
        }

        public class PotentialReValuationFailData {
            /// <summary>
            /// The string.Empty initializers run before the constructor body, which then overwrites
            /// both fields. Passing null therefore still leaves null here.
            /// </summary>
            public string Color = string.Empty;
            public string FailMessage = string.Empty;

            public PotentialReValuationFailData (string color, string failMessage) {
                this.Color = color;
                this.FailMessage = failMessage;
            }
        }

        public class UpgradeData {
            public int UpgradeLevel;

            public UpgradeData (int upgradeLevel) {
                this.UpgradeLevel = upgradeLevel;
            }
        }

        public class BoxData {
            /// <summary>
            /// Both counts stay 0 until a caller assigns them, because the constructor sets
            /// nothing.
            /// </summary>
            public int NeedSpace;
            public int LackSpace;

            /// <summary>
            /// Created empty at construction, so callers can add entries without a null check. Add
            /// throws on a key that is already present, while the indexer overwrites it.
            /// </summary>
            public System.Collections.Generic.Dictionary<byte, ushort> ChoiceTree = new System.Collections.Generic.Dictionary<byte, ushort>();

            public BoxData() { }
        }
	}
}
