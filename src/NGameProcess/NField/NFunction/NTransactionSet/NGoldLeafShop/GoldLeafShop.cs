/*
 * Opens the gold leaf shop screen through two chained UI loads and fills its item list from shop
 * table data. Open loads the shop control and stores the shop list flyweight on it. When that load
 * completes, any open bag screen is closed and a new bag is loaded. The bag's completion handler
 * parents the bag under the shop, wires the bag buttons, opens the bag in gold leaf mode, links
 * the tab handler and copies the flyweight onto the GoldLeaf control. SetTabName then labels up to
 * five tabs, and ChangeTab rebuilds the list for one tab, each step reading what the previous one
 * stored on the shared Field singleton.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop
{
    using Swift.Infra;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NControl;
    using NGameObject.NObject.NField.NControl.NTransactionSet;
    using NGameObject.NControl.NTransactionSet;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using UnityEngine;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetBag;


    /// <summary>
    /// Holds static methods only and no fields; every method reaches the shop through
    /// NGameObject.NObject.Static.Instance.Field.
    /// </summary>
    public class GoldLeafShop
    {
        /// <summary>
        /// Does nothing when a gold leaf shop object is already on the field, so a second call
        /// cannot start a second load. LoadComplete_GoldLeafShop asserts that the field already
        /// holds the loaded object, so the completion callback relies on the assignment made from
        /// Load's return value.
        /// </summary>
        public static void Open(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFly)
        {
            if (null != NGameObject.NObject.Static.Instance.Field.GoldLeafShop)
            {
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            field.GoldLeafShop = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldLeafShop>.Load(LoadComplete_GoldLeafShop);

            // Read later in LoadComplete_Bag, which copies it onto the GoldLeaf control; until
            // then it lives only on the field object.
            field.GoldLeafShop.shopListFly = shopListFly;
        }

        /// <summary>
        /// This is the first completion step, and it only swaps in a fresh bag. The shop control is
        /// enabled later, in LoadComplete_Bag, once that bag exists.
        /// </summary>
        public static void LoadComplete_GoldLeafShop(NGameObject.NObject.NField.NControl.GoldLeafShop objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Checks that the callback belongs to the shop object the field currently holds.
            Trace.Assert(objectControl == field.GoldLeafShop);

            // If a bag is already open, its screen is closed first, so the shop loads a bag of its
            // own and LoadComplete_Bag sets the handlers, ShopListFlyweight and tabs.
            if (null != NGameObject.NObject.Static.Instance.Field.Bag)
            {
                NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            }

            // The bag's own completion handler continues the setup, so the shop control is not
            // enabled until both loads have finished.
            field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadComplete_Bag);
        }

        /// <summary>
        /// This is the second completion step, run once the bag loads. Order matters here:
        /// SetTabName and ChangeTab read GoldLeaf.ShopListFlyweight, which is assigned only near
        /// the end of this method.
        /// </summary>
        public static void LoadComplete_Bag(NGameObject.NObject.NField.NControl.Bag objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.Bag);

            UnityEngine.GameObject go = objectControl.Resource.Value;
            // Reparenting the bag's root under the shop's transform puts it in the shop's
            // hierarchy, so it moves and is destroyed with the shop's object.
            go.transform.parent = field.GoldLeafShop.Control.transform;

            // 가방  팔기 버튼 핸들러 등록
            field.Bag.Control.bag.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
            field.Bag.Control.bag.ExpandButton.Handler = new Expand();
            field.Bag.Control.bag.Tab.Link(new SelectBagTab());

            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new BuyMetho();
            field.Bag.Control.bag.CashInfoButton.Handler = new ShowCashInfo();

            field.Bag.Control.Enable(true);
            // The expand button's state comes from whether the user's bag flyweight has a Next
            // entry; with Next null the state is false.
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);

            // The shop control is enabled only after the bag is ready and its buttons are wired.
            field.GoldLeafShop.GetControl().Enable(true);

            // 가방 이니셜라이징
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.GoldLeaf);

            // Tab clicks go to the ChangeTab handler object, which is a separate type from the
            // static ChangeTab method here.
            field.GoldLeafShop.Control.GoldLeaf.Tab.Link(new ChangeTab());

            NGameObject.NControl.NTransactionSet.GoldLeaf goldLeaf = NGameObject.NObject.Static.Instance.Field.GoldLeafShop.Control.GoldLeaf;
            // This must precede SetTabName, which casts this flyweight's pair to the client-side
            // ShopList flyweight.
            goldLeaf.ShopListFlyweight = field.GoldLeafShop.shopListFly;

            SetTabName();
        }

        /// <summary>
        /// Checks tree keys 0 to 4, one per tab slot. A missing key deactivates that tab. A present
        /// key names the tab with the text of the entry's Level, so an entry whose Level is 3 shows
        /// "3".
        /// </summary>
        public static void SetTabName()
        {
            NGameObject.NControl.NTransactionSet.GoldLeaf goldLeaf = NGameObject.NObject.Static.Instance.Field.GoldLeafShop.Control.GoldLeaf;

            // The logic-side flyweight's pair holds the client-side ShopList flyweight, which
            // carries GoldLeafItemTree.
            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopListFly = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)goldLeaf.ShopListFlyweight.pair;

            for (int i = 0; i < 5; ++i)
            {
                ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItemData sellItemData = null;
                bool trySellData = shopListFly.GoldLeafItemTree.TryGetValue(i, out sellItemData);

                if (false == trySellData)
                {
                    goldLeaf.SetActiveTab(i, false);
                }
                else
                {
                    string tapName = sellItemData.Level.ToString();
                    goldLeaf.SetTabName(i, tapName);

                    // Runs once for every key found, each time rebuilding the list for Tab_0. With
                    // no keys present it never runs, and the list is not rebuilt here.
                    ChangeTab(NGameObject.NControl.NTransactionSet.GoldLeaf.ETab.Tab_0);
                }
            }
        }

        /// <summary>
        /// Selects a tab and rebuilds the item list from the tree entry whose key is the tab's
        /// integer value.
        /// </summary>
        public static void ChangeTab(NGameObject.NControl.NTransactionSet.GoldLeaf.ETab eTab)
        {
            NGameObject.NControl.NTransactionSet.GoldLeaf goldLeaf = NGameObject.NObject.Static.Instance.Field.GoldLeafShop.Control.GoldLeaf;
            goldLeaf.SetTab(eTab);

            // 구매 제한 시각 해제.
            goldLeaf.HotTimeTag.SetActive(false);

            int sellIndex = (int)eTab;

            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopListFly = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)goldLeaf.ShopListFlyweight.pair;

            ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItemData sellItemData = null;
            bool trySellData = shopListFly.GoldLeafItemTree.TryGetValue(sellIndex, out sellItemData);

            // With no entry for this tab, the tab is still selected but the previous list rows are
            // left in place.
            if (false == trySellData)
            {
                return;
            }

            UIScrollView scrollView = goldLeaf.ItemList.GetComponentInChildren<UIScrollView>();
            // Spring motion is stopped before the rows are removed and re-added.
            scrollView.DisableSpring();

            goldLeaf.ItemList.RemoveAll();

            // Read once and compared against each row's required level below.
            int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            foreach (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItem sellItem in sellItemData.SellItemList)
            {
                // Each sell item's code pair gives the client item table row used for the name,
                // icon, grade and level.
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemTableCode = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)sellItem.itemData.ItemCode.pair;

                UIBase.NObject.NList.UIListItem uiListItem = goldLeaf.ItemList.Add(new UIBase.NComponent.NList.ListItem());
                // The row added to the list is used as a GoldLeafShopItem to reach its labels and
                // buttons.
                NGameObject.NControl.NTransactionSet.NGoldLeafShop.GoldLeafShopItem itemUIListItem = uiListItem as NGameObject.NControl.NTransactionSet.NGoldLeafShop.GoldLeafShopItem;

                // The sell index is narrowed to ushort for the row and for its info handlers.
                itemUIListItem.Index = (ushort)sellItem.Index;
                itemUIListItem.StackCount = sellItem.itemData.StackCount.Value;

                string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemTableCode.Language);
                itemUIListItem.SetName(name);

                // 아이템 이미지
                itemUIListItem.ItemIcon.SetSpriteCustomSize(itemTableCode.IconName, 2);

                bool levelEnable = false;
                string levelLabelText = string.Empty;
                int levelReq = 0;

                // 아이템 등급, 장착 레벨, 사용 레벨
                itemUIListItem.ItemGrade.Disable();
                itemUIListItem.LevelLavel.gameObject.SetActive(false);
                itemUIListItem.Level.gameObject.SetActive(false);

                // Grade and both level labels start hidden, and only the branches below turn them
                // back on. The first matching kind decides the level shown: equipment gets an
                // equip-level label, while potion, warp and return items get a use-level label. An
                // item of none of these kinds keeps the level hidden.
                if (itemTableCode.Equip.Null == false)
                {
                    //아이템 등급
                    if (itemTableCode.Equip.Grade != null)
                    {
                        itemUIListItem.ItemGrade.Enable();
                        ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight equipGrade = itemTableCode.Equip.Grade;
                        itemUIListItem.ItemGrade.SetSprite(equipGrade.IconName.Value);
                    }

                    levelEnable = true;
                    levelLabelText = "ItemShop_EquipLevel";
                    levelReq = itemTableCode.Equip.Level;
                }
                else if (itemTableCode.Logic.Potion.Null == false)
                {
                    levelEnable = true;
                    levelLabelText = "ItemShop_UseLevel";
                    levelReq = itemTableCode.Logic.Potion.Level;
                }
                else if (itemTableCode.Logic.Warp.Null == false)
                {
                    levelEnable = true;
                    levelLabelText = "ItemShop_UseLevel";
                    levelReq = itemTableCode.Logic.Warp.Level;
                }
                else if (itemTableCode.Logic.Return.Null == false)
                {
                    levelEnable = true;
                    levelLabelText = "ItemShop_UseLevel";
                    levelReq = itemTableCode.Logic.Return.Level;
                }

                // 레벨 표시 구간.
                if (levelEnable == true)
                {
                    itemUIListItem.LevelLavel.gameObject.SetActive(true);
                    itemUIListItem.Level.gameObject.SetActive(true);

                    string levelLableText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(levelLabelText);
                    string levelText = levelReq.ToString();
                    // A requirement above the user's level is prefixed with the [FF0000] color
                    // tag, otherwise with [FFCC00]. With user level 10, a requirement of 15 is red
                    // and a requirement of 10 is gold.
                    if (userLevel < levelReq)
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

                // 아이템 갯수
                itemUIListItem.ItemStackCount.SetText(string.Empty);
                // Counts of one or less leave the label empty; a count of 5 shows "5".
                if (1 < itemUIListItem.StackCount)
                {
                    itemUIListItem.ItemStackCount.SetText(itemUIListItem.StackCount.ToString());
                }

                // 텍스트
                itemUIListItem.OriginCost = sellItem.itemData.Price.Value;
                // OriginCost keeps the raw price, and only the label gets the formatted text,
                // widened to ulong for formatting.
                string price = Common.FormatMoneyType((ulong)sellItem.itemData.Price.Value);
                itemUIListItem.Price.SetText(price);

                // Both info buttons get handlers built from the same values: item code, raw price,
                // the shop's expiration index, row index, 0 and stack count.
                itemUIListItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.ItemInfo(sellItem.itemData.ItemCode, itemUIListItem.OriginCost, goldLeaf.ShopListFlyweight.Expiration.Index.Value, itemUIListItem.Index, 0, itemUIListItem.StackCount);
                itemUIListItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.ItemInfo(sellItem.itemData.ItemCode, itemUIListItem.OriginCost, goldLeaf.ShopListFlyweight.Expiration.Index.Value, itemUIListItem.Index, 0, itemUIListItem.StackCount);

                string simpleInfo = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_ItemShop_Item_BtnInfoBuy");
                itemUIListItem.BtnText.SetText(simpleInfo);

                CompareAbility.AbilityObject abilityObject = new CompareAbility.AbilityObject();
                // Compares the item's abilities against no equipped item. The out argument
                // replaces the object created on the previous line.
                CompareAbility.SetAbilityCompareInfo(out abilityObject, sellItem.itemData.ItemCode, (Logic.NFeature.Item)null);

                // Ability lines appear only for equipment whose job set includes the player's job
                // and whose gender reference is empty or equal to the player's gender.
                if (sellItem.itemData.ItemCode.Equip.Null == false)
                {
                    // 클래스, 성별 체크
                    Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight jobCode = Logic.Static.Entity.User.Property.Player.Job.Class;

                    bool jobEnable = sellItem.itemData.ItemCode.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, sellItem.itemData.ItemCode);

                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderRef = sellItem.itemData.ItemCode.Equip.GenderRef;
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight charGender = Logic.Static.Entity.User.Property.Player.Gender;
                    bool genderEnable = (null == genderRef || genderRef.Equals(charGender)) ? true : false;

                    if (jobEnable && genderEnable)
                    {
                        int ablilityCount = 0;
                        // The first ability goes into the single layout, and any second one hides
                        // it and shows the double layout. Every ability is also written to the
                        // double lists at its position, so with two abilities slots 0 and 1 are
                        // filled and only the double layout stays visible.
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
            }

            // Once all rows exist, the list's scroll position is reset and its rows are sorted.
            goldLeaf.ItemList.ResetPosition();
            goldLeaf.ItemList.Sort();
        }
    }
}
