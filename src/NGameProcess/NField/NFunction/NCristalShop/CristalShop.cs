/*
 * Drives the crystal shop screen. It fills the product card grid for the selected main and sub
 * tab, refreshes the cart slots and their total, and builds the purchase popup from the whole cart
 * or from one product. It also checks that the user has enough cash before the buy prompt, and
 * rebuilds the item preview from the cart contents. Every method reads the same shop control,
 * NGameObject.NObject.Static.Instance.Field.CristalShop.Control, together with the shop dynamic
 * table and the user's bag and suit, so state is shared through those objects rather than passed
 * between methods. Open sets the tabs, then calls DisplayReflash, CartReflash and ShowPreview in
 * that order; ChangeTab reruns only DisplayReflash. Both popup builders end with HaveCheck, which
 * lists already-owned selections in the confirmation popup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using NGameObject.NControl;
using NGameObject.NControl.NCristalShop;
using NGameObject.NControl.NCristalShop.NDisplay;
using NGameObject.NControl.NCristalShop.NCart;
using NGameObject.NControl.NCristalShop.NPopup;
using NGameObject.NControl.NCristalShop.NPopup.NItemSelectBuy;
using NGameObject.NControl.NCristalShop.NPopup.NItemBuyConfirm;

using NGameProcess.NField.NHandler.NControl.NCristalShop.NDisplay.NCristalListItem;
using NGameProcess.NField.NHandler.NControl.NCristalShop.NPopup.NItemSelectBuy.NCartListItem;

using BinaryEquip = Logic.NTable.NFlyweight.NItem.Item.BinaryEquip;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using BinaryNamePlate = Logic.NTable.NFlyweight.NItem.Item.BinaryNamePlate;
using BinaryPet = Logic.NTable.NFlyweight.NItem.Item.BinaryPet;
using BinaryPetEquip = Logic.NTable.NFlyweight.NItem.Item.BinaryPetEquip;
using BinaryVehicle = Logic.NTable.NFlyweight.NItem.Item.BinaryVehicle;
using BinaryWeatherEffect = Logic.NTable.NFlyweight.NItem.Item.BinaryWeatherEffect;
using UIBase.NObject.NList;


namespace NGameProcess.NField.NFunction.NCristalShop
{
    /// <summary>
    /// Stateless helper: it declares no fields, and every method looks up the shop control and the
    /// logic tables on each call, so calls only see UI state that earlier calls left on those
    /// objects.
    /// </summary>
    public static class CristalShop
    {
        // 나의 인벤토리 또는 장착하고있는 아이템인지 체크
        static bool HaveItemCheck(CristalShopCartListItem item)
        {
            Logic.NTable.NDynamic.CristalShop.Container cristalShopContainer = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer;
            Logic.NTable.NDynamic.CristalShop cristalShop = cristalShopContainer.Search(item.CristalShopFlyIndex);
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweightObject = cristalShop.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
            Logic.NFeature.NProperty.Suit suitFeature = Logic.Static.Entity.User.Property.Suit;

            // 인벤토리에 있으면 true, 없으면 false
            Logic.NFeature.NProperty.Bag.Sort sortItem = null;
            // The bag's SortTree is keyed by the logic flyweight, not by the client one, so
            // itemFlyweightObject.Logic is the key here while Index is used for the suit
            // comparison below.
            bool haveItem = bag.SortTree.TryGetValue(itemFlyweightObject.Logic, out sortItem);
            if (sortItem == null)
                haveItem = false;
            // An entry that exists with ItemCount 0 still counts as not owned, so a stack that has
            // been used up and is left in the tree does not mark the item.
            if (haveItem && sortItem.ItemCount == 0)
                haveItem = false;

            // 장착하고 있으면 true
            bool wearItem = false;
            foreach (Logic.NFeature.NProperty.Suit.Slot slot in suitFeature.ViewList)
            {
                // The match is on the item definition's Index, so any worn copy of the same
                // product item counts, whatever its instance.
                if (itemFlyweightObject.Index == slot.Item.Base.Flyweight.Index)
                {
                    wearItem = true;
                    break;
                }
            }

            // 인벤, 장착아이템 둘다 없으면
            if (false == haveItem && false == wearItem)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the purchase popup's cart list. For each row that is checked and whose item is
        /// already in the bag or worn, it adds a row to the confirmation popup's list. It returns
        /// false without showing the confirmation popup when that list is empty; otherwise it shows
        /// the popup and returns true.
        /// </summary>
        static bool HaveCheck()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            ItemSelectBuy popupItemSelectBuy = cristalShop.PopupItemSelectBuy;

            Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
            Logic.NFeature.NProperty.Suit suitFeature = Logic.Static.Entity.User.Property.Suit;


            ItemBuyConfirm popupItemBuyConfirm = popupItemSelectBuy.PopupItemBuyConfirm;


            // index holds the position of the current row in CartList. It is incremented on every
            // path (unchecked, not owned, added), so the index stored in a confirmation row always
            // matches its cart row. For example, rows [checked and owned, unchecked, checked and
            // owned] produce confirmation rows with indices 0 and 2.
            int index = 0;
            foreach (UIBase.NComponent.NList.ListItem listItem in popupItemSelectBuy.CartList.ListItem)
            {
                CristalShopCartListItem item = listItem.Item as CristalShopCartListItem;


                // 선택되지 않은경우
                if (false == item.CheckObject.gameObject.activeInHierarchy)
                {
                    ++index;
                    continue;
                }

                /************   가지고 있는지 검사   ************/

                // 무슨아이템인지 가져옴
                Logic.NTable.NDynamic.CristalShop.Container cristalShopContainer = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer;
                // Repeats the ownership test of HaveItemCheck, both the bag count and the suit
                // index match. Keep the two copies in step when the meaning of owned changes.
                Logic.NTable.NDynamic.CristalShop cristalShop_ = cristalShopContainer.Search(item.CristalShopFlyIndex);
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweightObject = cristalShop_.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // 인벤토리에 있으면 true, 없으면 false
                Logic.NFeature.NProperty.Bag.Sort sortItem = null;
                bool haveItem = bag.SortTree.TryGetValue(itemFlyweightObject.Logic, out sortItem);
                if (sortItem == null)
                    haveItem = false;
                if (haveItem && sortItem.ItemCount == 0)
                    haveItem = false;

                // 장착하고 있으면 true
                bool wearItem = false;
                foreach (Logic.NFeature.NProperty.Suit.Slot slot in suitFeature.ViewList)
                {
                    if (itemFlyweightObject.Index == slot.Item.Base.Flyweight.Index)
                    {
                        wearItem = true;
                        break;
                    }
                }

                // 인벤, 장착아이템 둘다 없으면
                if (false == haveItem && false == wearItem)
                {
                    ++index;
                    continue;
                }

                /************   인벤이나 장착슬롯에 있는경우   ************/

                // 로컬라이징 아이템 이름
                string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweightObject.Language);

                // 항목추가
                UIListItem confirmItem = popupItemBuyConfirm.ConfirmItemList.Add(new UIBase.NComponent.NList.ListItem(), false);
                // The as cast yields null unless ConfirmItemList creates ItemBuyConfirmListItem
                // rows, and the lines below dereference confirm directly.
                ItemBuyConfirmListItem confirm = confirmItem as ItemBuyConfirmListItem;

                // 텍스트 설정
                confirm.TextItemName.SetText(itemName, false);
                confirm.SetStackCount(cristalShop_.StackCount);

                // 이미지 설정
                confirm.ItemIconSprite.SetSpriteCustomSize(itemFlyweightObject.IconName, 2);

                // 인덱스 설정
                confirm.ItemSelectBuyIndex = index;
                ++index;
            }

            // 확인할 항목이 하나도 없는 경우
            if (0 == popupItemBuyConfirm.ConfirmItemList.ListItem.Count)
            {
                return false;
            }

            // This is the same object as popupItemBuyConfirm; the popup is activated before its
            // list is repositioned and sorted.
            popupItemSelectBuy.PopupItemBuyConfirm.gameObject.SetActive(true);

            popupItemBuyConfirm.ConfirmItemList.ResetPosition();
            popupItemBuyConfirm.ConfirmItemList.Sort();

            return true;
        }

        /// <summary>
        /// Switches to the given main and sub tab and rebuilds the product list. Unlike Open, it
        /// does no range check, so both indices must be valid for MainTabList and for that main
        /// tab's sub-tab widget.
        /// </summary>
        public static void ChangeTab(int changeMainTab, int changeSubTab)
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;

            int mainTab = changeMainTab;
            int subTab = changeSubTab;
            // The current main tab is read before the stored values are overwritten, because
            // hiding the old sub-tab strip needs the old index.
            int currentMainTab = cristalShop.Display.MainTabType;

            cristalShop.Display.MainTabList[currentMainTab].SubTabObject.SetActive(false);

            cristalShop.Display.MainTabType = mainTab;
            cristalShop.Display.SubTabType = subTab;

            // The main tab widget, the matching sub-tab strip and the sub-tab selection are
            // changed in that order. Only after that does DisplayReflash rebuild cards from the
            // stored MainTabType and SubTabType.
            cristalShop.Display.Tab.Change(mainTab);
            cristalShop.Display.MainTabList[cristalShop.Display.MainTabType].SubTabObject.SetActive(true);
            cristalShop.Display.MainTabList[cristalShop.Display.MainTabType].SubTab.Change(cristalShop.Display.SubTabType);

            DisplayReflash();
        }

        /// <summary>
        /// Opens the shop on the tab table's initial main and sub tab, shows it, rebuilds the
        /// product list and cart, and draws the preview.
        /// </summary>
        public static void Open()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;

            cristalShop.Display.MainTabType = Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.InitMainTab;
            cristalShop.Display.SubTabType = Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.InitSubTab;

            cristalShop.Enable(true);

            // An initial main tab at or past MainTabList.Count triggers the table's OverRange
            // call, and InitMainTab is then read again. For example, with 3 main tabs and
            // InitMainTab 3, the test 3 <= 3 triggers the call and the index is read again.
            if (cristalShop.Display.MainTabList.Count <= cristalShop.Display.MainTabType)
            {
                Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.OverRangeSetInitMainTabIndex();
                cristalShop.Display.MainTabType = Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.InitMainTab;
            }

            // The sub-tab bound is the arrObj length of the main tab chosen above, so this check
            // runs after the main tab has been settled; the sub index is then re-read from
            // InitSubTab.
            if (cristalShop.Display.MainTabList[cristalShop.Display.MainTabType].SubTab.arrObj.Length <= cristalShop.Display.SubTabType)
            {
                Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.OverRangeSetSubMainTabIndex();
                cristalShop.Display.SubTabType = Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.InitSubTab;
            }

            cristalShop.Display.Tab.Change(cristalShop.Display.MainTabType);
            cristalShop.Display.MainTabList[cristalShop.Display.MainTabType].SubTabObject.SetActive(true);
            cristalShop.Display.MainTabList[cristalShop.Display.MainTabType].SubTab.Change(cristalShop.Display.SubTabType);

            // The product list is rebuilt first, then the cart slots, then the preview.
            // ShowPreview only draws and does not rebuild the preview from the cart.
            DisplayReflash();

            CartReflash();

            // 미리보기 새로고침

            ShowPreview();
        }

        /// <summary>
        /// Clears the product list and shows the blank page when the stored main or sub tab has no
        /// entry in the shop FlyTree. Otherwise it walks that tab's entries, skips those filtered
        /// out by job class, level, sale time or mixed package gender, and lays the rest out as
        /// cards. Each list row holds CardList.Count cards. The blank page is used only for a
        /// missing tab: if every entry is filtered out, it stays hidden and the list stays empty.
        /// </summary>
        public static void DisplayReflash()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            UIScrollView scroll = cristalShop.Display.CristalShopList.gameObject.GetComponentInChildren<UIScrollView>();
            // Spring motion on the scroll view is turned off before the old rows are removed and
            // new ones added.
            scroll.DisableSpring();
            cristalShop.Display.RemoveAll();

            /************   상점 다이나믹 테이블 확인 후 있으면 리스트에 집어넣기   ************/

            // 이용가능 항목
            Dictionary<int, Logic.NTable.NDynamic.CristalShop.FlyweightTree.MainFlyweightTree> mainFlyTree = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.FlyTree.RootFlyweightTree;

            // 현재 메인탭 존재 점검
            bool is_contain = mainFlyTree.ContainsKey(cristalShop.Display.MainTabType);
            // 없으면 리턴
            if (false == is_contain)
            {
                cristalShop.Display.BlankPageObject.SetActive(true);
                return;
            }
            // 현재 서브탭 존재 점검
            is_contain = mainFlyTree[cristalShop.Display.MainTabType].FlyweightTree.ContainsKey(cristalShop.Display.SubTabType);
            // 없으면 리턴
            if (false == is_contain)
            {
                cristalShop.Display.BlankPageObject.SetActive(true);
                return;
            }

            UIListItem uiListitem = null;
            CristalShopListItem listItem = null;
            List<Logic.NTable.NDynamic.CristalShop.FlyweightTree.FlyweightData> currentFlyDataList = mainFlyTree[cristalShop.Display.MainTabType].FlyweightTree[cristalShop.Display.SubTabType].FlyweightDataList;


            // 블랭크 페이지 제거
            cristalShop.Display.BlankPageObject.SetActive(false);

            Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
            Logic.NFeature.NProperty.Suit suitFeature = Logic.Static.Entity.User.Property.Suit;
            Logic.NFeature.NProperty.PetDeck petDeck = Logic.Static.Entity.User.PetDeck;

            // modIndex is the slot of the next card within the current row. When it reaches the
            // row's card count, a new row is added and modIndex goes back to 0. For example, with
            // 4 cards per row and 6 visible products, the first row uses cards 0 to 3 and the
            // second row uses cards 0 and 1.
            int modIndex = 0;   // 리스트 아이템에서 카드 인덱스

            // 이 탭에 등록되어 있는 상점 데이터들
            foreach (Logic.NTable.NDynamic.CristalShop.FlyweightTree.FlyweightData flyData in currentFlyDataList)
            {
                // 전직 등급에 해당되지 않는 직업의 전직 등급을 체크
                if (false == flyData.CristalShop.ItemFlyweight.RandomBox.Null)
                {
                    string openClassJobCode = flyData.CristalShop.ItemFlyweight.RandomBox.Class;
                    string playerJobCode = Logic.Static.Entity.User.Property.Player.Job.Class.Code;


                    // 해당 랜덤 박스는 전직 등급이 맞지 않는다.
                    if (false == openClassJobCode.Equals("Common")
                        && false == playerJobCode.Equals(openClassJobCode))
                    {
                        continue;
                    }



                    int playerLevel = Logic.Static.Entity.User.Property.Battler.Level;
                    int minLevel = flyData.CristalShop.ItemFlyweight.RandomBox.MinLevel;
                    int maxLevel = flyData.CristalShop.ItemFlyweight.RandomBox.MaxLevel;

                    if (playerLevel < minLevel || maxLevel < playerLevel)
                    {
                        continue;
                    }
                }

                // 유통 시간이 지났으면 패스
                if (Swift.Infra.Clock.Static.ServerTime.LocalTime() < flyData.CristalShop.SellStartTime ||
                    flyData.CristalShop.SellEndTime < Swift.Infra.Clock.Static.ServerTime.LocalTime())
                {
                    continue;
                }

                /************    중복된 성별 아이템 중복구매 제한    ************/

                // 성별 있는 아이템인지 체크 중복 구매 방지
                bool isSameGender = true;
                Logic.NTable.NFlyweight.NStatic.Gender.Flyweight targetSexObject = null;
                // Only package products are checked here. Every equip item in the package that has
                // a gender must reference the same gender object, or the product is skipped.
                // targetSexObject keeps the first gender found, and the icon code further down
                // uses it.
                if (0 != flyData.CristalShop.PackageItemList.Count)
                {
                    foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData packageItem in flyData.CristalShop.PackageItemList)
                    {
                        BinaryFlyweight item = packageItem.ItemFlyweight;
                        if (false == item.Equip.Null && null != item.Equip.GenderRef)
                        {
                            Logic.NTable.NFlyweight.NStatic.Gender.Flyweight sexItemObject = item.Equip.GenderRef;
                            if (null == targetSexObject)
                            {
                                targetSexObject = sexItemObject;
                            }
                            else
                            {
                                // Genders are compared by reference, so two distinct gender
                                // objects with the same code would count as different and the
                                // package would be skipped.
                                if (!object.ReferenceEquals(targetSexObject, sexItemObject))
                                {
                                    isSameGender = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (false == isSameGender)
                    {
                        continue;
                    }
                }

                /************    리스트 항목 추가    ************/

                // 리스트에 새박스 추가완료
                if (null == uiListitem)
                {
                    uiListitem = cristalShop.Display.CristalShopList.Add(new UIBase.NComponent.NList.ListItem(), false);
                }

                listItem = uiListitem as CristalShopListItem;

                // 카드 인덱스가 리스트 크기보다 크면 다른 항목 추가
                if (modIndex >= listItem.CardList.Count)
                {
                    uiListitem = cristalShop.Display.CristalShopList.Add(new UIBase.NComponent.NList.ListItem(), false);

                    listItem = uiListitem as CristalShopListItem;
                    modIndex = 0;
                }

                // 카드 개체 참조
                Card card = listItem.CardList[modIndex];
                card.CardObject.SetActive(true);

                // 어떤 클래스가 이 카드 내부에 정의되있는지 참조
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = flyData.CristalShop.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // 로컬라이징 아이템 이름
                string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
                // 교환 권 사용 시간 추가
                if (null != flyData.CristalShop.PeriodFlyweight && true == flyData.CristalShop.UsePeriodBeforeName)
                {
                    Logic.NTable.NFlyweight.NItem.Period.TermDate term = flyData.CristalShop.PeriodFlyweight.TermDate;
                    string periodString = string.Empty;

                    if (0 < term.Day.Value)
                    {
                        string stringDay = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CristalShop_Day_Label");
                        periodString = string.Format(stringDay, term.Day.Value);
                    }
                    else if (0 < term.Hour.Value)
                    {
                        string stringHour = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CristalShop_Hour_Label");
                        periodString = string.Format(stringHour, term.Hour.Value);
                    }
                    else if (0 < term.Minute.Value)
                    {
                        string stringMin = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CristalShop_Min_Label");
                        periodString = string.Format(stringMin, term.Minute.Value);
                    }
                    else if (0 < term.Second.Value)
                    {
                        string stringSec = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CristalShop_Sec_Label");
                        periodString = string.Format(stringSec, term.Second.Value);
                    }

                    card.SetItemName(periodString + itemName);
                }
                else
                {
                    card.SetItemName(itemName);
                }
                // 할인율 대비
                if (0 == flyData.CristalShop.Discount)      // 할인율 0
                {
                    card.TextCost.SetText("[D68300]" + flyData.CristalShop.Price, false);
                }
                else
                {
                    string g_primeCost = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CristalShopListItem_PrimeCost");
                    string strprimeCost = string.Format(g_primeCost, flyData.CristalShop.Price, flyData.CristalShop.discountPrice);
                    card.TextCost.SetText(strprimeCost, false);
                }
                // 전체이던 골드애플 아이템만 되던 조건 체크
                if (false == flyData.CristalShop.ItemFlyweight.GoldApple.Null && true == flyData.CristalShop.ItemFlyweight.GoldApple.IsGoldApple) // 골드애플 아이템
                {
                    int coupon = 0;
                    int couponIndex = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight couponObject = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(couponIndex);
                    if (null != couponObject)
                    {
                        Logic.NFeature.NProperty.Bag.Sort sort = null;
                        bool couponValid = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(couponObject, out sort);
                        if (couponValid)
                        {
                            coupon = sort.StackCount;
                        }
                    }

                    bool haveGoldAppleCoupon = coupon >= flyData.CristalShop.GoldAppleCouponCount;
                    if (haveGoldAppleCoupon)
                    {
                        card.CashIcon.gameObject.SetActive(false);
                        card.GoldAppleCouponIcon.gameObject.SetActive(true);
                        card.TextCost.SetText("[D68300]" + flyData.CristalShop.GoldAppleCouponCount, false);
                    }
                    else
                    {
                        card.CashIcon.gameObject.SetActive(true);
                        card.GoldAppleCouponIcon.gameObject.SetActive(false);
                    }
                }
                // 구매 개수 표시
                card.SetStackCount(flyData.CristalShop.StackCount);
                // 아이템 아이콘 이미지 설정
                card.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
                // 이밴트 구분 라벨 설정
                card.SetEventLabel(flyData.CristalShop);
                // 새 상품 구분 라벨 설정
                card.SetMark(flyData.CristalShop);
                //성별 
                card.MaleIcon.Disable();
                // Both gender icons are first disabled, then at most one is enabled. The product's
                // own equip gender is tried first, and a package gender found above replaces it.
                // Only the codes "Male" and "Female" show an icon; any other code leaves both
                // hidden.
                card.FemaleIcon.Disable();
                // 아이템 성별을 체크, UI표시
                if (false == flyData.CristalShop.ItemFlyweight.Equip.Null &&
                    null != flyData.CristalShop.ItemFlyweight.Equip.GenderRef)  // 아이템에 성별이 있는경우 하나의 성별만 표시
                {
                    Logic.NTable.NFlyweight.NStatic.Gender.Flyweight genderFlyweight = flyData.CristalShop.ItemFlyweight.Equip.GenderRef;
                    if ("Male" == genderFlyweight.Code.Value)
                    {
                        card.MaleIcon.Enable();
                    }
                    else if ("Female" == genderFlyweight.Code.Value)
                    {
                        card.FemaleIcon.Enable();
                    }
                }
                // The package gender wins over the product's own: the icons are reset again and
                // set from targetSexObject.
                if (null != targetSexObject)    // 따로 처리된 꾸러미 아이템중에 성별 아이템이 있는경우 하나의 성별만 표시
                {
                    card.MaleIcon.Disable();
                    card.FemaleIcon.Disable();

                    if ("Male" == targetSexObject.Code.Value)
                    {
                        card.MaleIcon.Enable();
                    }
                    else if ("Female" == targetSexObject.Code.Value)
                    {
                        card.FemaleIcon.Enable();
                    }
                }
                // 상세정보 팝업 핸들러
                card.BtnInfo.Handler = new Info(flyData.CristalShop.Index, flyData.CristalShop.discountPrice);
                card.BtnInfo.SetReturnKey(card);

                ++modIndex;
            }

            cristalShop.Display.CristalShopList.ResetPosition();
            cristalShop.Display.CristalShopList.Sort();
        }

        /// <summary>
        /// Disables every cart slot, then enables one slot per CartData entry, by position, setting
        /// its icon, shop index and stack count. The total adds up discountPrice. The slot at each
        /// entry's position must exist, so CartDataList cannot hold more entries than CartSlotList.
        /// For example, entries priced 100 and 250 fill slots 0 and 1 and show a total of 350.
        /// </summary>
        public static void CartReflash()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            Cart cart = cristalShop.Cart;

            // 장바구니 슬롯 모두 비우기
            foreach (CartSlot cartSlot in cart.CartSlotList)
            {
                cartSlot.Disable();
            }

            int totalCost = 0;
            int cartCount = 0;

            foreach (Cart.CartData cartData in cart.CartDataList)
            {
                // 조회해서 아이템인덱스를 가져옴
                Logic.NTable.NDynamic.CristalShop cristalShop_ = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cartData.cristalShopFlyIndex);

                cart.CartSlotList[cartCount].Enable();

                // 이미지를 로드, 조회한 아이템 인덱스의 이미지를 넣어줌
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = cristalShop_.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                cart.CartSlotList[cartCount].ItemIconSprite.SetSpriteCustomSize(itemFlyweight.IconName, 2);


                // 디테일 버튼에서 상점 인덱스 값을 가져갈 수 있도록 함
                cart.CartSlotList[cartCount].CristalShopFlyIndex = cartData.cristalShopFlyIndex;


                BinaryFlyweight ff = itemFlyweight.Logic;

                // 개수 설정
                cart.CartSlotList[cartCount].SetStackCount(cristalShop_.StackCount);
                // The total is an int sum of discounted prices, and the popup builders below sum
                // the same prices as a long.
                totalCost += cristalShop_.discountPrice;
                ++cartCount;
            }

            cart.ChangeButton();

            // 장바구니 총 비용 갱신
            cart.TextTotalCost.SetText(totalCost, false);

            // 보유금액 갱신
            cart.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);
        }

        /// <summary>
        /// Shows the purchase popup with one row per cart entry, in cart order. Each row starts
        /// checked, carries the shop row index, the item index and the discounted price, and is
        /// marked when the item is already owned. The popup's payment total is the sum of those
        /// prices. The buy button is replaced by its disabled object when that total is 0 or less,
        /// for example with an empty cart.
        /// </summary>
        public static void ShowPopupItemSelectBuy()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            ItemSelectBuy popupItemSelectBuy = cristalShop.PopupItemSelectBuy;

            popupItemSelectBuy.gameObject.SetActive(true);
            StackBackButton.Push(popupItemSelectBuy.BtnClose);




            Logic.NTable.NDynamic.CristalShop.Container cristalShopContainer = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer;
            long totalCash = 0;
            foreach (Cart.CartData cartData in cristalShop.Cart.CartDataList)
            {
                // 조회해서 아이템인덱스를 가져옴
                Logic.NTable.NDynamic.CristalShop cristalShop_ = cristalShopContainer.Search(cartData.cristalShopFlyIndex);
                UIListItem item = popupItemSelectBuy.CartList.Add(new UIBase.NComponent.NList.ListItem(), false);
                CristalShopCartListItem listItem = item as CristalShopCartListItem;
                // 로컬라이징 아이템 이름
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweightObject = cristalShop_.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweightObject.Language);
                listItem.TextItemName.SetText(itemName, false);
                listItem.TextPrice.SetText(cristalShop_.discountPrice, false);
                listItem.ItemIconSprite.SetSpriteCustomSize(itemFlyweightObject.IconName, 2);
                // Each row gets its own Select handler, with the row itself as return key so the
                // handler can tell which row was pressed.
                listItem.BtnSelect.Handler = new Select();
                listItem.BtnSelect.SetReturnKey(listItem);
                listItem.CristalShopFlyIndex = cartData.cristalShopFlyIndex;
                listItem.CristalShopItemFlyIndex = itemFlyweightObject.Index;
                listItem.Price = cristalShop_.discountPrice;
                listItem.SetStackCount(cristalShop_.StackCount);
                // Rows start checked, so HaveCheck at the end considers every row when looking for
                // owned items.
                listItem.CheckObject.SetActive(true);
                totalCash += cristalShop_.discountPrice;
                // The owned marker is reset before HaveItemCheck, so it ends up active only when
                // the item is in the bag with a nonzero count or is worn.
                listItem.HaveItemObject.SetActive(false);

                bool haveItem = HaveItemCheck(listItem);
                if (haveItem)
                {
                    listItem.HaveItemObject.SetActive(true);
                }
            }
            popupItemSelectBuy.CartList.ResetPosition();
            popupItemSelectBuy.CartList.Sort();

            popupItemSelectBuy.PaymentCash = totalCash;
            popupItemSelectBuy.TextPaymentCash.SetText(totalCash, false);
            popupItemSelectBuy.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);
            // Remaining cash is account cash minus the popup total, computed in long and possibly
            // negative. For example, 500 cash and an 800 total pass -300 to SetRemainCash.
            long remainCash = (long)(Logic.Static.Entity.Account.Cash) - totalCash;
            popupItemSelectBuy.SetRemainCash(remainCash);


            if (0 >= popupItemSelectBuy.PaymentCash)
            {
                popupItemSelectBuy.BtnBuy.gameObject.SetActive(false);
                popupItemSelectBuy.BtnBuyDisableObject.gameObject.SetActive(true);
            }
            else
            {
                popupItemSelectBuy.BtnBuy.gameObject.SetActive(true);
                popupItemSelectBuy.BtnBuyDisableObject.gameObject.SetActive(false);
            }

            // The returned flag is not used here: HaveCheck itself shows the confirmation popup
            // when at least one checked row is already owned.
            HaveCheck();
        }

        /// <summary>
        /// Same popup setup as ShowPopupItemSelectBuy, but for the single shop row cristalShopIndex
        /// and without reading or changing the cart. The payment total is that row's discounted
        /// price alone.
        /// </summary>
        public static void ShowPopupItemSelectDirectBuy(int cristalShopIndex)
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            ItemSelectBuy popupItemSelectBuy = cristalShop.PopupItemSelectBuy;

            popupItemSelectBuy.gameObject.SetActive(true);
            StackBackButton.Push(popupItemSelectBuy.BtnClose);


            Logic.NTable.NDynamic.CristalShop.Container cristalShopContainer = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer;
            long totalCash = 0;


            // 조회해서 아이템인덱스를 가져옴
            Logic.NTable.NDynamic.CristalShop cristalShop_ = cristalShopContainer.Search(cristalShopIndex);
            UIListItem item = popupItemSelectBuy.CartList.Add(new UIBase.NComponent.NList.ListItem(), false);
            CristalShopCartListItem listItem = item as CristalShopCartListItem;
            // 로컬라이징 아이템 이름
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweightObject = cristalShop_.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweightObject.Language);
            listItem.TextItemName.SetText(itemName, false);
            listItem.TextPrice.SetText(cristalShop_.discountPrice, false);
            listItem.ItemIconSprite.SetSpriteCustomSize(itemFlyweightObject.IconName, 2);
            listItem.BtnSelect.Handler = new Select();
            listItem.BtnSelect.SetReturnKey(listItem);
            listItem.CristalShopFlyIndex = cristalShopIndex;
            listItem.CristalShopItemFlyIndex = itemFlyweightObject.Index;
            listItem.Price = cristalShop_.discountPrice;
            listItem.SetStackCount(cristalShop_.StackCount);
            listItem.CheckObject.SetActive(true);
            totalCash += cristalShop_.discountPrice;
            listItem.HaveItemObject.SetActive(false);

            bool haveItem = HaveItemCheck(listItem);
            if (haveItem)
            {
                listItem.HaveItemObject.SetActive(true);
            }
            popupItemSelectBuy.CartList.ResetPosition();
            popupItemSelectBuy.CartList.Sort();

            popupItemSelectBuy.PaymentCash = totalCash;
            popupItemSelectBuy.TextPaymentCash.SetText(totalCash, false);
            popupItemSelectBuy.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);
            long remainCash = (long)(Logic.Static.Entity.Account.Cash) - totalCash;
            popupItemSelectBuy.SetRemainCash(remainCash);


            if (0 >= popupItemSelectBuy.PaymentCash)
            {
                popupItemSelectBuy.BtnBuy.gameObject.SetActive(false);
                popupItemSelectBuy.BtnBuyDisableObject.gameObject.SetActive(true);
            }
            else
            {
                popupItemSelectBuy.BtnBuy.gameObject.SetActive(true);
                popupItemSelectBuy.BtnBuyDisableObject.gameObject.SetActive(false);
            }

            HaveCheck();
        }

        /// <summary>
        /// Compares account cash with the popup's PaymentCash. A negative difference opens the
        /// not-enough popup and stops; otherwise it opens the buy prompt showing the amount. For
        /// example, 500 cash against 800 gives -300 and the not-enough popup, while 800 against 800
        /// gives 0 and proceeds. Each popup's cancel button is pushed on StackBackButton.
        /// </summary>
        public static void ShowPopupItemBuy()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            ItemSelectBuy popupItemSelectBuy = cristalShop.PopupItemSelectBuy;


            // 구매를 원하는 총 가격이 보유금액보다 많은경우
            long totalCash = Logic.Static.Entity.Account.Cash - popupItemSelectBuy.PaymentCash;
            if (0 > totalCash)
            {
                CristalNotEnough popupCristalNotEnough = cristalShop.PopupItemSelectBuy.PopupCristalNotEnough;
                popupCristalNotEnough.gameObject.SetActive(true);
                StackBackButton.Push(popupCristalNotEnough.BtnCancel);
                return;
            }

            ItemBuy popupItemBuy = cristalShop.PopupItemSelectBuy.PopupItemBuy;
            popupItemBuy.gameObject.SetActive(true);
            StackBackButton.Push(popupItemBuy.BtnCancel);

            long cash = popupItemSelectBuy.PaymentCash;
            popupItemBuy.TextPriceNotice.SetText(cash, false);
        }

        /// <summary>
        /// Sets the attach point and draws the preview as it stands. It does not read the cart;
        /// PreviewReflash is the method that rebuilds the preview from the cart.
        /// </summary>
        public static void ShowPreview()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            Preview preview = cristalShop.Cart.Preview;

            preview.SetAttachPoint();
            preview.Draw();
        }

        /// <summary>
        /// Rebuilds the preview from the cart. It clears every preview flag, releases the character
        /// effect and damage skin, hides every slot's preview marker and removes the character's
        /// preview tree, then passes each cart entry to previewReflash and draws. A package entry
        /// passes each of its items, and any other entry passes its own ItemFly.
        /// </summary>
        public static void PreviewReflash()
        {
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            Preview preview = cristalShop.Cart.Preview;

            preview.NameTag.Preview = false;
            preview.Pet.PreviewPet = false;
            preview.Pet.PreviewPetEquip = false;
            preview.Vehicle.Preview = false;
            preview.WeatherEffect.Preview = false;
            preview.ChatBalloon.Preview = false;

            preview.CharacterEffect.Release();
            preview.DamageSkin.Release();
            foreach (CartSlot cartSlot in cristalShop.Cart.CartSlotList)
            {
                cartSlot.PreviewObject.SetActive(false);
            }

            preview.Character.RemoveAllPreviewTree();

            // The cart is walked from the last entry to the first. Most categories keep only the
            // first item that claims them, so the entry with the highest index wins. For example,
            // with cart [vehicle A, vehicle B], B is handled first, A returns early because
            // Vehicle.Preview is already set, and only slot 1 shows its marker.
            for (int index = cristalShop.Cart.CartDataList.Count - 1; index >= 0; --index)
            {
                Cart.CartData temp = cristalShop.Cart.CartDataList[index];

                Logic.NTable.NDynamic.CristalShop cash = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(temp.cristalShopFlyIndex);
                if (0 == cash.PackageItemList.Count)
                {
                    previewReflash(index, temp.ItemFly, cristalShop);
                }
                else
                {
                    foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData packageItem in cash.PackageItemList)
                    {
                        previewReflash(index, packageItem.ItemFlyweight, cristalShop);
                    }
                }
            }

            preview.Draw();
        }

        /// <summary>
        /// Adds one item to the preview, crediting the marker to the cart slot slotIndex. Item
        /// kinds are tested in a fixed order: vehicle, title, chat balloon, pet, pet equip, name
        /// plate, weather effect, then equip. Each handled kind except the chat balloon returns, so
        /// only the first matching kind applies. A category whose preview flag is already set
        /// returns without changes.
        /// </summary>
        private static void previewReflash(int slotIndex, BinaryFlyweight itemFly, NGameObject.NControl.CristalShop cristalShop)
        {
            Preview preview = cristalShop.Cart.Preview;

            BinaryVehicle vehicle = itemFly.Vehicle;
            if (false == vehicle.Null)
            {
                if (preview.Vehicle.Preview)
                {
                    return;
                }

                preview.Vehicle.Preview = true;
                preview.Vehicle.Init();
                preview.Vehicle.SetVehicleItemFly(itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight);
                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                return;
            }

            // The vehicle, pet, pet equip, name plate, weather effect and equip checks read the
            // logic flyweight itemFly, while the title, chat balloon and character effect checks
            // read this client-side item.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // 호칭
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryTitle title = item.Title;
            if (false == title.Null)
            {
                if (preview.NameTag.Preview)
                {
                    return;
                }

                // Titles and name plates share NameTag.Preview, so only one of them can be
                // previewed at a time.
                preview.NameTag.Preview = true;

                preview.NameTag.InsertNameTag(NGameObject.NObject.NField.NameTagCategory.Title, itemFly, cristalShop.Cart.Preview.Character.Creature.GameObject);

                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                return;
            }

            // 말풍선
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryChatBalloon chatBalloon = item.ChatBalloon;
            if (false == chatBalloon.Null)
            {
                if (preview.ChatBalloon.Preview)
                {
                    return;
                }

                // This branch does not return, so an item that is also a pet or another later kind
                // continues into the checks below after its chat balloon is inserted.
                preview.ChatBalloon.Preview = true;

                preview.ChatBalloon.Insert(itemFly, cristalShop.Cart.Preview.Character.Creature.GameObject);
                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
            }

            // Pet
            BinaryPet petBinary = itemFly.Pet;
            if (false == petBinary.Null)
            {
                if (preview.Pet.PreviewPet)
                {
                    return;
                }

                preview.Pet.PreviewPet = true;

                preview.Pet.PetInit();
                preview.Pet.PetItemFly = itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                return;
            }
            // Pet Equip
            BinaryPetEquip petEquip = itemFly.PetEquip;
            if (false == petEquip.Null)
            {
                if (preview.Pet.PreviewPetEquip)
                {
                    return;
                }

                // The pet equip is initialised and assigned before PetEquipCheck. The flag and
                // slot marker are set only when the check passes, so a later pet equip item can
                // still be tried after one fails.
                preview.Pet.PetEquipInit();
                preview.Pet.PetEquipFlyweght = itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if (preview.Pet.PetEquipCheck())
                {
                    cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                    preview.Pet.PreviewPetEquip = true;
                }

                return;
            }

            BinaryNamePlate namePlate = itemFly.NamePlate;
            if (false == namePlate.Null)
            {
                if (preview.NameTag.Preview)
                {
                    return;
                }

                preview.NameTag.Preview = true;
                preview.NameTag.InsertNameTag(NGameObject.NObject.NField.NameTagCategory.NamePlate, itemFly, cristalShop.Cart.Preview.Character.Creature.GameObject);
                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                return;
            }

            BinaryWeatherEffect weatherEffect = itemFly.WeatherEffect;
            if (false == weatherEffect.Null)
            {
                if (preview.WeatherEffect.Preview)
                {
                    return;
                }

                preview.WeatherEffect.Preview = true;

                preview.WeatherEffect.SetWeatherEffectItemFly(itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight);
                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                return;
            }

            BinaryEquip equip = itemFly.Equip;
            if (false == equip.Null)
            {
                // An equip item is skipped when the preview tree already holds its part. Otherwise
                // it replaces what the character wears for that item and is recorded with
                // InsertPreviewTree, so later items for the same part stop here.
                bool has = preview.Character.IsPreviewTreeExistParts(itemFly);
                if (has)
                {
                    return;
                }

                preview.Character.Remove(itemFly);
                preview.Character.Insert(itemFly);


                if (false == item.CharacterEffect.Null)
                {
                    // When a character effect is already previewed, this return also skips
                    // TryInit, the slot marker and InsertPreviewTree for this item.
                    if (preview.CharacterEffect.Preview)
                    {
                        return;
                    }

                    preview.CharacterEffect.Preview = true;
                    preview.CharacterEffect.Init();
                    preview.CharacterEffect.SetCharacterEffectFly(item);
                }

                // TryInit is given every equip item that reaches this point, not only those that
                // have a character effect.
                preview.DamageSkin.TryInit(item);


                cristalShop.Cart.CartSlotList[slotIndex].PreviewObject.SetActive(true);
                preview.Character.InsertPreviewTree(itemFly);

                return;
            }
        }

    }
}
