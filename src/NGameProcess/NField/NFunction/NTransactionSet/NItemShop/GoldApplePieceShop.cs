/*
 * Opens a shop whose items can be priced in coin items, and fills its single buy page from shop
 * table data. NewOpen starts the shop UI load, stores the shop list flyweight and builds CoinTree,
 * the set of distinct coin item codes used by the shop's items. When that load finishes, a bag is
 * loaded. The bag's completion handler parents it under the shop, wires the bag buttons, opens the
 * bag in GoldApplePieceShop mode, copies the flyweight onto the ItemShop control, sets up the tabs
 * and builds the list. openShop and openBuyShop read everything from the Field singleton's
 * GoldApplePieceShop object.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NItemShop
{
    using System;
    using System.Collections.Generic;
    using NGameProcess.NStatic.NFunction;
    using UnityEngine;
    using NGameObject.NControl.NTransactionSet.NItemShop;
    using NGameObject.NControl.NTransactionSet;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NObject.NField.NControl.NTransactionSet;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NTable.NFlyweight.NCharacter;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetGoldApplePieceShop;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetBag;
    using Swift.Infra;

    /// <summary>
    /// Holds static methods only; the shop object, its flyweight and its CoinTree live on the
    /// field, not in this class.
    /// </summary>
    public class GoldApplePieceShop
    {
        /// <summary>
        /// Scale passed to SetSpriteCustomSize for coin price icons, while item icons use 2.
        /// </summary>
        public const float EventItemIConScale = 1.3f;

        /// <summary>
        /// Rebuilds the buy list from MethoItemTree, adding one row per entry in the tree's
        /// enumeration order, then resets and sorts the list.
        /// </summary>
        static void openBuyShop()
        {
            NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.GoldApplePieceShop.ItemShop;

            Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFly = itemShop.ShopListFlyweight;

            // The shop's expiration index is handed to every row's info handlers as the shop key.
            int shopKey = shopListFly.Expiration.Index.Value;

            UIScrollView scrollView = itemShop.PageBuy.BuyItemList.GetComponentInChildren<UIScrollView>();
            scrollView.DisableSpring();

            itemShop.PageBuy.BuyItemList.RemoveAll();

            int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            // The client-side flyweight behind the pair carries MethoItemTree.
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight flyweight = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)shopListFly.pair;
            foreach (KeyValuePair<int, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item> pair in flyweight.MethoItemTree)
            {
                // The tree key becomes the row index, narrowed to ushort.
                ushort index = (ushort)pair.Key;
                Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item = pair.Value;

                UIBase.NObject.NList.UIListItem uiListItem = itemShop.PageBuy.BuyItemList.Add(new UIBase.NComponent.NList.ListItem());
                NGameObject.NControl.NTransactionSet.NItemShop.Item itemUIListItem = uiListItem as NGameObject.NControl.NTransactionSet.NItemShop.Item;

                itemUIListItem.Index = index;
                itemUIListItem.StackCount = item.StackCount.Value;

                // For items whose buy type text is GoldApplePiece, the normal price icons and
                // price label are turned off. Each coin item then fills the next coin icon and
                // price slot, starting at slot 0, so an item with two coin costs fills slots 0 and
                // 1.
                if (item.BuyType.Text.Equals("GoldApplePiece"))
                {
                    itemUIListItem.PriceIcon.gameObject.SetActive(false);
                    itemUIListItem.PriceIconMureung.gameObject.SetActive(false);
                    itemUIListItem.PriceIcon.enabled = false;
                    itemUIListItem.Price.Disable();

                    int coinIndex = 0;
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.CoinItem coinItem in item.CoinItems)
                    {
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)coinItem.Code.pair;

                        itemUIListItem.CoinIcons[coinIndex].gameObject.SetActive(true);
                        itemUIListItem.CoinIcons[coinIndex].SetSpriteCustomSize(binaryFlyweight.IconName, EventItemIConScale);

                        string coinText = Common.FormatMoneyType((ulong)coinItem.Count.Value);
                        itemUIListItem.CoinPrices[coinIndex].gameObject.SetActive(true);
                        itemUIListItem.CoinPrices[coinIndex].SetText(coinText);
                        coinIndex++;
                    }
                }

                // A null item code skips the rest of the row. The row stays in the list with only
                // its index, stack count and any coin prices set.
                if (item.ItemCode == null)
                {
                    continue;
                }

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemTableCode = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)item.ItemCode.pair;

                string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemTableCode.Language);

                // 아이템 이미지
                itemUIListItem.ItemIcon.SetSpriteCustomSize(itemTableCode.IconName, 2);

                // 아이템 등급, 장착 레벨, 사용 레벨
                if (itemTableCode.Equip.Null == false)
                {
                    //아이템 등급
                    if (itemTableCode.Equip.Grade != null)
                    {                   
                        itemUIListItem.ItemGrade.Enable();
                        ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight equipGrade = itemTableCode.Equip.Grade;
                        itemUIListItem.ItemGrade.SetSprite(equipGrade.IconName.Value);
                    }
                    else
                    {
                        itemUIListItem.ItemGrade.Disable();
                    }

                    // 장착 레벨
                    int equipLevel = itemTableCode.Equip.Level;
                    string levelLableText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_EquipLevel");
                    string levelText = equipLevel.ToString();

                    // All four level branches use the same coloring rule: a required level above
                    // the user's is prefixed with [FF0000], otherwise with [FFCC00]. User level 20
                    // with requirement 20 shows gold.
                    if (userLevel < equipLevel)
                    {
                        levelLableText = string.Format("[FF0000]{0}", levelLableText);
                        levelText = string.Format("[FF0000]{0}", levelText);
                    }
                    else
                    {
                        levelLableText = string.Format("[FFCC00]{0}", levelLableText);
                        levelText = string.Format("[FFCC00]{0}", levelText);
                    }

                    itemUIListItem.LevelLavel.SetText(levelLableText);
                    itemUIListItem.Level.SetText(levelText);
                }
                else if (itemTableCode.Logic.Potion.Null == false)
                {
                    // Potion, warp and return items show a use-level label instead and leave the
                    // grade icon as it was. Only the first matching kind is used.
                    int reqLevel = itemTableCode.Logic.Potion.Level;
                    string levelLableText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_UseLevel");
                    string levelText = reqLevel.ToString();

                    if (userLevel < reqLevel)
                    {
                        levelLableText = string.Format("[FF0000]{0}", levelLableText);
                        levelText = string.Format("[FF0000]{0}", levelText);
                    }
                    else
                    {
                        levelLableText = string.Format("[FFCC00]{0}", levelLableText);
                        levelText = string.Format("[FFCC00]{0}", levelText);
                    }

                    itemUIListItem.LevelLavel.SetText(levelLableText);
                    itemUIListItem.Level.SetText(levelText);
                }
                else if (itemTableCode.Logic.Warp.Null == false)
                {
                    int reqLevel = itemTableCode.Logic.Warp.Level;
                    string levelLableText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_UseLevel");
                    string levelText = reqLevel.ToString();

                    if (userLevel < reqLevel)
                    {
                        levelLableText = string.Format("[FF0000]{0}", levelLableText);
                        levelText = string.Format("[FF0000]{0}", levelText);
                    }
                    else
                    {
                        levelLableText = string.Format("[FFCC00]{0}", levelLableText);
                        levelText = string.Format("[FFCC00]{0}", levelText);
                    }

                    itemUIListItem.LevelLavel.SetText(levelLableText);
                    itemUIListItem.Level.SetText(levelText);
                }
                else if (itemTableCode.Logic.Return.Null == false)
                {
                    int reqLevel = itemTableCode.Logic.Return.Level;
                    string levelLableText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_UseLevel");
                    string levelText = reqLevel.ToString();

                    if (userLevel < reqLevel)
                    {
                        levelLableText = string.Format("[FF0000]{0}", levelLableText);
                        levelText = string.Format("[FF0000]{0}", levelText);
                    }
                    else
                    {
                        levelLableText = string.Format("[FFCC00]{0}", levelLableText);
                        levelText = string.Format("[FFCC00]{0}", levelText);
                    }

                    itemUIListItem.LevelLavel.SetText(levelLableText);
                    itemUIListItem.Level.SetText(levelText);
                }
                else
                {
                    // Items of none of the four kinds hide the grade and both level labels.
                    itemUIListItem.ItemGrade.Disable();
                    itemUIListItem.LevelLavel.gameObject.SetActive(false);

                    itemUIListItem.Level.gameObject.SetActive(false);
                }

                // 아이템 갯수
                if (1 < itemUIListItem.StackCount)
                {
                    // Counts above one show the number, while a count of 1 or less clears the
                    // label.
                    itemUIListItem.ItemStackCount.SetText(itemUIListItem.StackCount.ToString());
                }
                else
                {
                    itemUIListItem.ItemStackCount.SetText(string.Empty);
                }

                // 텍스트
                itemUIListItem.SetName(name);
                // OriginMetho keeps the raw price, and the label shows it formatted after widening
                // to ulong.
                itemUIListItem.OriginMetho = item.Price.Value;

                string price = Common.FormatMoneyType((ulong)item.Price.Value);
                itemUIListItem.Price.SetText(price);

                // Both info buttons get the same handler arguments, including the shop key and the
                // table item itself.
                itemUIListItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldApplePieceShop.ItemInfo(item.ItemCode, item.Price.Value, shopKey, itemUIListItem.Index, 0, itemUIListItem.StackCount, item);
                itemUIListItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldApplePieceShop.ItemInfo(item.ItemCode, item.Price.Value, shopKey, itemUIListItem.Index, 0, itemUIListItem.StackCount, item);

                string simpleInfo = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_ItemShop_Item_BtnInfoBuy");
                itemUIListItem.BtnText.SetText(simpleInfo);

                CompareAbility.AbilityObject abilityObject = new CompareAbility.AbilityObject();
                // Abilities are compared against no equipped item. The out argument replaces the
                // object created just above.
                CompareAbility.SetAbilityCompareInfo(out abilityObject, item.ItemCode, (Logic.NFeature.Item)null);

                // Ability lines appear only for equipment whose job set includes the player's job
                // and whose gender reference is empty or equal to the player's gender.
                if (item.ItemCode.Equip.Null == false)
                {
                    Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight jobCode = Logic.Static.Entity.User.Property.Player.Job.Class;

                    bool jobEnable = item.ItemCode.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, item.ItemCode);

                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderRef = item.ItemCode.Equip.GenderRef;
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight charGender = Logic.Static.Entity.User.Property.Player.Gender;
                    bool genderEnable = (null == genderRef || genderRef.Equals(charGender)) ? true : false;

                    if (jobEnable && genderEnable)
                    {
                        int ablilityCount = 0;
                        // One ability shows the single layout. From the second ability on, the
                        // single layout is hidden and the double layout shown. Each ability is
                        // also written into the double lists at its position.
                        foreach (CompareAbility.AbilityObject.AblilityData abilityData in abilityObject.AbilityList)
                        {
                            if (ablilityCount == 0)
                            {
                                itemUIListItem.AbilitySingle.Enable();
                                itemUIListItem.AbilitySingleIcon.SetSprite(abilityData.iconName, true);
                                itemUIListItem.AbilitySingle.SetColor(abilityData.fontColor);
                                itemUIListItem.AbilitySingle.SetText(abilityData.Value);
                            }
                            else
                            {
                                itemUIListItem.AbilitySingle.Disable();
                                itemUIListItem.AbilityDouble.gameObject.SetActive(true);
                            }

                            itemUIListItem.AbilityDoubleIconList[ablilityCount].SetSprite(abilityData.iconName, true);
                            itemUIListItem.AbilityDoubleTextList[ablilityCount].SetColor(abilityData.fontColor);
                            itemUIListItem.AbilityDoubleTextList[ablilityCount].SetText(abilityData.Value);
                            ablilityCount++;
                        }
                    }
                }

                // Items with an event count limit show the timer. The sold-out mark appears once
                // the recorded purchase count reaches the limit, so a limit of 3 with 3 purchases
                // is sold out and 2 purchases is not.
                if (item.EventCountLimit.Null == false)
                {
                    itemUIListItem.Timer.gameObject.SetActive(true);

                    int purchageCount = NGameProcess.NStatic.NFunction.EventCountLimit.GetCount(item.EventCountLimit.Code.Flyweight);

                    if (item.EventCountLimit.Count.Value <= purchageCount)
                    {
                        itemUIListItem.SoldOut.gameObject.SetActive(true);
                    }
                }
            }

            // 구매 리스트 초기화
            itemShop.PageBuy.BuyItemList.ResetPosition();
            itemShop.PageBuy.BuyItemList.Sort();
        }

        /// <summary>
        /// Selects the tab, then rebuilds the buy list. The list content does not depend on which
        /// tab was passed.
        /// </summary>
        static void openShop(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
        {
            NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.GoldApplePieceShop.ItemShop;

            itemShop.SetTab(eTab);

            openBuyShop();
        }

        /// <summary>
        /// Runs when the shop UI has loaded. It only starts the bag load, and the shop is enabled
        /// later in LoadCompleteBag.
        /// </summary>
        public static void LoadCompleteShop(NGameObject.NObject.NField.NControl.GoldApplePieceShop objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.GoldApplePieceShop);

            field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }

        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.Bag);

            UnityEngine.GameObject gameObject = objectControl.Resource.Value;
            // The bag's root is parented under the shop so it moves and is destroyed with the
            // shop's object.
            gameObject.transform.parent = field.GoldApplePieceShop.Control.transform;

            // Here the shop is enabled before the bag buttons are wired.
            field.GoldApplePieceShop.GetControl().Enable(true);

            // 가방  팔기 버튼 핸들러 등록
            field.Bag.Control.bag.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
            field.Bag.Control.bag.ExpandButton.Handler = new Expand();
            field.Bag.Control.bag.Tab.Link(new SelectBagTab());

            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new BuyMetho();
            field.Bag.Control.bag.CashInfoButton.Handler = new ShowCashInfo();

            field.Bag.Control.Enable(true);
            // Expand is enabled only when the user's bag flyweight has a Next entry.
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);

            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight flyweight = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)field.GoldApplePieceShop.shopListFly.pair;

            // 가방 이니셜라이징
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.GoldApplePieceShop);

            NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.GoldApplePieceShop.ItemShop;
            // This must come before setTabName and openShop, which read ShopListFlyweight from
            // this control.
            itemShop.ShopListFlyweight = field.GoldApplePieceShop.shopListFly;

            setTabName();

            // Builds the list with the first buy tab selected.
            openShop(NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0);
        }

        /// <summary>
        /// Shows only the buy tab, labelled from the ItemShop_BtnBuy message. The shop list
        /// flyweight cast here does not change which tabs appear.
        /// </summary>
        static void setTabName()
        {
            NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.GoldApplePieceShop.ItemShop;

            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopListFly = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)itemShop.ShopListFlyweight.pair;

            // 프레임에 설정된 탭 갯수. 상점 만들땐 탭은 3개를 넘지 않는다.
            int maxTabCount = 3;

            // 상점 리스트에서 지정된 갯수만큼만 활성화 시킨후 나머지는 비활성 처리.
            for (int i = 0; i <= (maxTabCount - 1); i++)
            {
                itemShop.SetActiveTab(i, false);
            }

            int tabIndex = 0;
            itemShop.SetActiveTab(tabIndex, true);
            string tapName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_BtnBuy");

            // Tab 0 is the one left active, with the localized buy label.
            itemShop.SetTabName(true, tabIndex, tapName);

            // 활성화된 탭에 따라 비활성 탭 처리. 탭 순서 맞춤.
            int tabDisableIndex = maxTabCount;
            // Index 3 is one past the three slots cleared by the loop, so a fourth tab slot is
            // turned off too.
            itemShop.SetActiveTab(tabDisableIndex, false);
        }

        /// <summary>
        /// Returns without loading when a shop is already open. CoinTree is rebuilt for each new
        /// shop from every item's coin costs in shopListFly.Items, which is a different collection
        /// from the MethoItemTree used for rows.
        /// </summary>
        public static void NewOpen(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFly)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.GoldApplePieceShop)
            {
                return;
            }

            field.GoldApplePieceShop = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldApplePieceShop>.Load(LoadCompleteShop);
            field.GoldApplePieceShop.shopListFly = shopListFly;

            // CoinTree maps each coin item code to itself, so it works as a set of codes.
            field.GoldApplePieceShop.CoinTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
            foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in shopListFly.Items)
            {
                foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.CoinItem coinItem in item.CoinItems)
                {
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight coinCode = coinItem.Code;
                    // Coin entries without a code are ignored.
                    if (null == coinCode)
                    {
                        continue;
                    }

                    // Dictionary.Add throws on a repeated key, so codes already present are
                    // skipped. Two items both costing code A plus one costing B leave entries A
                    // and B.
                    if (field.GoldApplePieceShop.CoinTree.ContainsKey(coinCode))
                    {
                        continue;
                    }

                    field.GoldApplePieceShop.CoinTree.Add(coinCode, coinCode);
                }
            }
        }
    }
}
