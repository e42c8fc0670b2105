/*
 * Runs the bag screen of the transaction set. SyncData rebuilds the global Place/Package store
 * from the user's item tree. Open and ReCreate sort the selected tab, size the scroll list and
 * fill its slots; SelectTab swaps tabs; RefreshShownList and CallbackScroll redraw visible slots.
 * Screen state lives in Field.Bag (BagType, SelectedBagTabCode) and the item layout in Global.Bag.
 * Drawing a slot is handed to the IBag strategy that GetBag returns for the bag type. Slots are
 * read from place.TotalPackage.DicItem by slot index, so SortBag (which ends with
 * UpdateTotalPackage) or UpdateTotalPackage itself runs before slots are filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NObject.NList;
using Trace = Swift.Infra.Trace;







using NGameObject.NControl.NTransactionSet;


namespace NGameProcess.NField.NFunction.NTransactionSet
{
    /// <summary>
    /// Holds no fields of its own; every method reads and writes shared singletons:
    /// Static.Instance.Field, Global.Bag, Logic.Static.Entity.User and the transaction set's
    /// Static.Instance.
    /// </summary>
    public static class Bag
    {
        //============================================================================================
        // 리스트 스크롤 콜백
        //============================================================================================
        private static void CallbackScroll(UIListItem item, int index)
        {
            // Scroll callback registered by Open and called with a list item and its slot index.
            // It looks the index up in the place's TotalPackage, not in the selected tab's own
            // package, then draws or clears the slot, so slot indexes are TotalPackage keys.
            NGameObject.NControl.NTransactionSet.BagSlot BagSlot = item.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>();
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;
            string tabName = sceneField.Bag.SelectedBagTabCode;
            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tabName) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(packageInfo.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(tabName);
            // An index with no entry means an empty slot; for example, slot 40 is empty when
            // TotalPackage only holds keys 0 to 12. Clear resets whatever the reused list item
            // showed before.
            if (false == place.TotalPackage.DicItem.ContainsKey((uint)index))
            {
                BagSlot.Clear();
                return;
            }
            NGameObject.NObject.NStatic.NBag.Package.Item staticItem = place.TotalPackage.DicItem[((uint)index)];
            // TotalPackage entries carry only a handle; the live item data is fetched from the
            // user's bag by that handle.
            Logic.NFeature.Item itemInfo = Logic.Static.Entity.User.Bag.GetItem(staticItem.Handle);

            NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType bagType = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.Type;
            // The strategy is chosen from the transaction set's current Type, not from
            // Field.Bag.BagType.
            NGameProcess.NField.NFunction.NTransactionSet.IBag bag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(bagType);

            // TotalPackage can hold items whose package code is not the selected tab. Those go
            // through SetVirtualSlot, while items of the selected tab go through SetSlot.
            if (tabName == staticItem.Flyweight.Package.Code.Value)
            {
                bag.SetSlot(BagSlot, itemInfo);
            }
            else
            {
                bag.SetVirtualSlot(BagSlot, itemInfo);
            }
        }

        /// <summary>
        /// 서버 : Logic : 클라
        /// TotalPackage / Place 정리하는 함수
        /// </summary>
        public static void SyncData()
        {
            // 전역에 저장된 가방 데이터를 초기화
            NGameObject.NObject.NStatic.Bag bag = NGameObject.NObject.Static.Instance.Global.Bag;
            // Clearing first drops every place and package, so items no longer in the user's bag
            // do not linger; the loop then rebuilds the whole store from the item tree.
            bag.Clear();

            // 내 정보에 있는 가방 데이터를 동기화
            foreach (KeyValuePair<ulong, Logic.NFeature.Item> itemPair in Logic.Static.Entity.User.Bag.ItemTree)
            {
                Logic.NFeature.Item item = itemPair.Value;
                // Each item is filed under the place of its package and then under the package
                // code, so one place can hold several tab packages. Put records the item number,
                // the flyweight, the stack count from GetStackCount and the new flag, which
                // UpdateTabNewMark reads later.
                NGameObject.NObject.NStatic.NBag.Place place = bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
                NGameObject.NObject.NStatic.NBag.Package package = place.Search(item.Base.Flyweight.Package.Code.Value);

                package.Put(item.Base.ItemNo, item.Base.Flyweight, Logic.NFeature.Item.GetStackCount(item), item.IsNew);
            }
        } // public static void SyncData()
        //============================================================================================



        //============================================================================================
        // 가방 화면 오픈
        //============================================================================================
        public static void Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType type)
        {

            // Open expects the bag control to be enabled already.
            Trace.Assert(true == NGameObject.NObject.Static.Instance.Field.Bag.Control.IsEnabled());

            // 장비 비교 정보 업데이트
            try
            {
                // Equipment comparison data is refreshed first. A failure here is only logged with
                // a breadcrumb, and opening goes on.
                Suit.UpdateComparedEquip();
            } catch (Exception exception)
            {
                Trace.Breadcrumb("bag open : UpdateComparedEquip failed");
                Trace.Exception(exception);
            }

            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;
            try
            {
                // Opening while BagType is not None is reported as an error. The thrown exception
                // is caught just below and logged, and the method then goes on to set BagType to
                // the new type.
                if (NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.None != sceneField.Bag.BagType)
                {
                    Debug.LogError("The bag is already open. - 가방이 이미 열려있습니다.");
                    Trace.Assert(false);
                    throw new Exception("The bag is already open");
                }
            } catch (Exception exception)
            {
                // The breadcrumbs record which part of the field state was missing before the
                // exception itself goes to Trace.
                if (null == sceneField)
                {
                    Trace.Breadcrumb("bag open : scene is null");
                }
                if (null == sceneField.Bag)
                {
                    Trace.Breadcrumb("bag open : scene.Bag is null");
                }
                Trace.Exception(exception);
            }

            // BagType is set before every later step that reads it: the default tab, the tab
            // layout, the balance text and the jewel handling all depend on it.
            sceneField.Bag.BagType = type;

            // 가방 컨트롤러에 접근
            NGameObject.NControl.NTransactionSet.Bag c_bag = sceneField.Bag.Control.bag;
            // 가방 탭 초기값 계산
            NGameObject.NControl.NTransactionSet.Bag.ETab defaultInventoryTab = c_bag.DEFAULT_TAB;
            // 코인샵 관련
            if(sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.EventCoinShop || sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelCombine || sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelTransform)
            {
                // The default tab comes from the control's DEFAULT_TAB and is overridden per type.
                // EventCoinShop, JewelCombine and JewelTransform use Etc; GoldApplePieceShop uses
                // Cash.
                defaultInventoryTab = NGameObject.NControl.NTransactionSet.Bag.ETab.Etc;
            }
            if (sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.GoldApplePieceShop)
            {
                defaultInventoryTab = NGameObject.NControl.NTransactionSet.Bag.ETab.Cash;
            }

            // 가방 겍체의 Bag 스크립트에 접근한다.
            NGameProcess.NField.NFunction.NTransactionSet.IBag strategyBag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(type);
            // Position and tab setup are wrapped so that a failure is logged with the default tab
            // and the control state instead of stopping the open.
            try
            {
                // 위치 설정
                c_bag.Container.transform.localPosition = strategyBag.Position;
                // 탭 설정
                sceneField.Bag.SelectedBagTabCode = defaultInventoryTab.ToString();

                // For EventCoinShop only the Etc tab object stays active, and the tab object at
                // index 2 is moved to where the index 0 tab sits. Tab objects are indexed by the
                // ETab value cast to int.
                if (sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.EventCoinShop)
                {
                    foreach (NGameObject.NControl.NTransactionSet.Bag.ETab tab in Enum.GetValues(typeof(NGameObject.NControl.NTransactionSet.Bag.ETab)))
                    {
                        c_bag.Tab.arrObj[(int)tab].SetActive(tab == NGameObject.NControl.NTransactionSet.Bag.ETab.Etc);
                    }
                    int moveTo = 2;
                    c_bag.Tab.arrObj[moveTo].transform.localPosition = c_bag.Tab.arrObj[0].transform.localPosition;
                }
                if (sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.GoldApplePieceShop)
                {
                    foreach (NGameObject.NControl.NTransactionSet.Bag.ETab tab in Enum.GetValues(typeof(NGameObject.NControl.NTransactionSet.Bag.ETab)))
                    {
                        c_bag.Tab.arrObj[(int)tab].SetActive(tab == NGameObject.NControl.NTransactionSet.Bag.ETab.Cash);
                    }
                    // Same as above for GoldApplePieceShop: only the Cash tab stays active, and
                    // the object at index 4 takes the position of the index 0 tab.
                    int moveTo = 4;
                    c_bag.Tab.arrObj[moveTo].transform.localPosition = c_bag.Tab.arrObj[0].transform.localPosition;
                }

                // Change takes the tab as its int value, matching how arrObj is indexed above.
                c_bag.Tab.Change((int)defaultInventoryTab);

            } catch (Exception exception)
            {
                Trace.Breadcrumb("bag open : defaultInventoryTab:" + defaultInventoryTab);
                if (null == c_bag)
                {
                    Trace.Breadcrumb("bag open : bag is null");
                }
                if (null == c_bag.Container)
                {
                    Trace.Breadcrumb("bag open : bag.Container is null");
                }
                Trace.Exception(exception);
            }


            // Package lookups use the enum name as the package code, so ETab names must match the
            // codes in the item package table.
            string tabName = defaultInventoryTab.ToString();

            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tabName) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
            // The package index drives sorting and slot counting. SortBag runs before
            // CalculateSlotCount and before the slots are filled, because filling reads the
            // TotalPackage that SortBag rebuilds.
            ushort packageIndex = packageInfo.Index.Value;
            // 아이템 정렬정보에 따른 가방 정렬
            SortBag(packageIndex);

            // 현재 가방 탭의 슬롯 갯수 계산
            int slotCount = CalculateSlotCount(packageIndex);

            // 슬롯 갯수만큼 복제본 생성. 스크롤 리스트 초기화
            c_bag.ItemList.CreateList(slotCount);
            // Link attaches a SelectBagItem handler to the list. SetCallback makes CallbackScroll
            // draw items as the list asks for them.
            c_bag.ItemList.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagItem());
            c_bag.ItemList.SetCallback(CallbackScroll);


            // 잔액 표시
            string goldText = Common.FormatMoneyType((ulong)Logic.Static.Entity.User.Bag.Money);
            // Gold comes from the user's bag money and crystal from the account cash; both are
            // cast to ulong for FormatMoneyType.
            c_bag.GoldValue.SetText(goldText, false);
            string crystalText = Common.FormatMoneyType((ulong)Logic.Static.Entity.Account.Cash);
            c_bag.CrystalValue.SetText(crystalText, false);
            c_bag.TextGoldLeaf.gameObject.SetActive(false);
            c_bag.TextMureung.gameObject.SetActive(false);
            // Both texts are hidden first so that only one ends up visible. Mureung shows the
            // Mureung character coin, left at 0 when the user has no such coin stock; every other
            // type shows gold leaf.
            if (sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Mureung)
            {
                c_bag.TextMureung.SetText(0, false);
                Logic.NFeature.NProperty.CharacterCoin.Stock characterCoin = Logic.Static.Entity.User.CharacterCoin.Search(Logic.NFeature.NProperty.CharacterCoin.EType.Mureung);
                if(characterCoin != null)
                {
                    c_bag.TextMureung.SetText(characterCoin.value, false);
                }
                c_bag.TextMureung.gameObject.SetActive(true);
            }
            else
            {
                c_bag.TextGoldLeaf.SetText(Logic.Static.Entity.User.Bag.GoldLeaf, false);
                c_bag.TextGoldLeaf.gameObject.SetActive(true);
            }

            // 가방 슬롯에 아이템 표시
            int lastHandle = -1;

            NGameObject.NObject.NStatic.NBag.Place finishPlace = NGameObject.NObject.Static.Instance.Global.Bag.Search(packageInfo.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package finishPackage = finishPlace.Search(tabName);

            // 조합 제작, 변환 수량 검토
            if(sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelCombine)
            {
                // The jewel combine and transform windows prepare their stack count dictionaries
                // before the slots are drawn.
                JewelCombine.SetStackCountDic();
            }
            if(sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelTransform)
            {
                JewelTransform.SetStackCountDic();
            }

            // Walks every entry of the place's TotalPackage, not only the selected package.
            // Entries whose index has no list item (null from GetListItem) are skipped.
            foreach (KeyValuePair<uint, NGameObject.NObject.NStatic.NBag.Package.Item> itemPair in finishPlace.TotalPackage.DicItem)
            {
                NGameObject.NObject.NStatic.NBag.Package.Item item = itemPair.Value;
                Logic.NFeature.Item itemInfo = Logic.Static.Entity.User.Bag.GetItem(item.Handle);
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemTableInfo = itemInfo.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                NGameObject.NControl.NTransactionSet.BagSlot bagSlot = c_bag.GetListItem((int)itemPair.Key);
                if (null == bagSlot)
                {
                    continue;
                }

                // Same rule as the scroll callback: the selected tab's items use SetSlot and items
                // from other packages use SetVirtualSlot.
                if (tabName == item.Flyweight.Package.Code.Value)
                {
                    strategyBag.SetSlot(bagSlot, itemInfo);
                }
                else
                {
                    strategyBag.SetVirtualSlot(bagSlot, itemInfo);
                }

                lastHandle = (int)itemPair.Key;
            }

            // New marks and the slot and item count display are updated only after the slots are
            // drawn.
            UpdateTabNewMark();

            // 가방 슬롯, 아이템 갯수 표시
            NGameProcess.NField.NFunction.NTransactionSet.NBag.Common.UpdateSlotInfo();

            // 조합 제작창 인벤토리
            if (sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelCombine ||
                sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelTransform)
            {
                // In the jewel windows every tab is drawn locked, and then the tab object at index
                // 2 is switched to its active, unlocked look. SelectTab ignores clicks for these
                // types, so the tab stays fixed.
                foreach(GameObject tab in sceneField.Bag.Control.bag.Tab.arrObj)
                {
                    NGameObject.NControl.NTransactionSet.NBag.Tab tabButton = tab.GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
                    tabButton.Active.SetActive(false);
                    tabButton.Basic.SetActive(false);
                    tabButton.Lock.SetActive(true);
                }
                NGameObject.NControl.NTransactionSet.NBag.Tab firstTab = sceneField.Bag.Control.bag.Tab.arrObj[2].GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
                firstTab.Active.SetActive(true);
                firstTab.Lock.SetActive(false);
            }
        }

        /// <summary>
        /// Hands closing to the strategy for Field.Bag.BagType and returns early when the field has
        /// no bag state. Exceptions from the strategy are logged instead of reaching the caller.
        /// </summary>
        public static void Close()
        {
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;
            if(sceneField.Bag == null)
            {
                return;
            }


            try
            {
                // 가방 겍체의 Bag 스크립트에 접근한다.
                NGameProcess.NField.NFunction.NTransactionSet.IBag strategyBag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(sceneField.Bag.BagType);
                if (null == strategyBag)
                {
                    Trace.Breadcrumb("strategyBag is null. " + sceneField.Bag.BagType);
                }
                strategyBag.Close();
            }
            catch(Exception ex)
            {
                Trace.Exception(ex);
                try
                {
                    throw new Exception("closing bag failed");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 가방 슬롯 시작 부분만 생성=> 보이는 부분만 출력
        /// </summary>
        public static void ReCreate()
        {
            // 가방 타입 구하기
            NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType bagType = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.Type;
            // 가방 타입에 따른 컨테이너
            NGameProcess.NField.NFunction.NTransactionSet.IBag strategyBag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(bagType);

            // Rebuilds the list for the tab already in SelectedBagTabCode. It follows the same
            // sort, count, create and fill steps as Open, but keeps the current tab and bag type,
            // does not touch balances or tab layout, and does not set the scroll callback again.
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;

            // 가방 컨트롤러에 접근
            NGameObject.NControl.NTransactionSet.Bag bag = sceneField.Bag.Control.bag;

            // 현재 선택된 가방 탭 이름
            string tabName = sceneField.Bag.SelectedBagTabCode;

            // 가방 탭 정보 가져옴
            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tabName) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;

            // 가방 탭 정보로 탭 인덱스를 가져옴
            ushort packageIndex = packageInfo.Index.Value;

            // 아이템 정렬정보에 따른 가방 정렬
            SortBag(packageIndex);
            // 현재 가방 탭의 슬롯 갯수 계산
            int slotCount = CalculateSlotCount(packageIndex);

            // 슬롯 갯수만큼 복제본 생성. 스크롤 리스트 초기화
            bag.ItemList.CreateList(slotCount);
            bag.ItemList.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagItem());

            // 가방 슬롯에 아이템 표시
            NGameObject.NObject.NStatic.NBag.Place finishPlace = NGameObject.NObject.Static.Instance.Global.Bag.Search(packageInfo.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package finishPackage = finishPlace.Search(tabName);


            // As in Open, only TotalPackage entries that have a list item are drawn, split between
            // SetSlot and SetVirtualSlot by package code.
            foreach (KeyValuePair<uint, NGameObject.NObject.NStatic.NBag.Package.Item> itemPair in finishPlace.TotalPackage.DicItem)
            {
                NGameObject.NObject.NStatic.NBag.Package.Item item = itemPair.Value;
                Logic.NFeature.Item itemInfo = Logic.Static.Entity.User.Bag.GetItem(item.Handle);
                NGameObject.NControl.NTransactionSet.BagSlot bagSlot = bag.GetListItem((int)itemPair.Key);
                if (null == bagSlot)
                {
                    continue;
                }

                if (tabName == item.Flyweight.Package.Code.Value)
                {
                    strategyBag.SetSlot(bagSlot, itemInfo);
                }
                else
                {
                    strategyBag.SetVirtualSlot(bagSlot, itemInfo);
                }
            }

            UpdateTabNewMark();
        }
        
        //============================================================================================
        // 슬롯 선택
        //============================================================================================
        public static void SelectSlot(NGameObject.NControl.NTransactionSet.BagSlot BagSlot, ushort packageIndex, int index)
        {
            // Unlike the scroll paths, the clicked index is looked up in the tab's own package,
            // not in TotalPackage. When the index is empty, itemInfo stays null and is passed on
            // as null.
            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex(packageIndex);


            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(packageInfo.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(packageInfo.Code.Value);

            NGameObject.NObject.NStatic.NBag.Package.Item searchItem;
            bool itemDetect = package.DicItem.TryGetValue(((uint)index), out searchItem);
            Logic.NFeature.Item itemInfo = null;
            if (true == itemDetect)
            {
                itemInfo =  Logic.Static.Entity.User.Bag.GetItem(package.DicItem[(uint)index].Handle);
            }
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.NTransactionSet.Bag bag = sceneField.Bag.Control.bag;

            // What a click does depends on the control's SelectMode. Info hands the slot and item
            // to the strategy; Disassemble only switches back to Info. PotentialValuation opens
            // the valuation popup for the item and then returns to Info, so that mode lasts for a
            // single click.
            if (NGameObject.NControl.NTransactionSet.Bag.ESelectMode.Info == bag.SelectMode)
            {
                NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType bagType = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.Type;
                NGameProcess.NField.NFunction.NTransactionSet.IBag strategyBag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(bagType);

                strategyBag.SelectSlot(BagSlot, itemInfo);
            }
            else if (NGameObject.NControl.NTransactionSet.Bag.ESelectMode.Disassemble == bag.SelectMode)
            {
                bag.SelectMode = NGameObject.NControl.NTransactionSet.Bag.ESelectMode.Info;
            }
            else if (NGameObject.NControl.NTransactionSet.Bag.ESelectMode.PotentialValuation == bag.SelectMode)
            {
                NGameProcess.NField.NFunction.NTransactionSet.NPotential.Potential.OpenValuationPopup(itemInfo);
                bag.SelectMode = NGameObject.NControl.NTransactionSet.Bag.ESelectMode.Info;
            }
        } // public static void SelectSlot(NGameObject.NControl.NTransactionSet.BagSlot BagSlot, ushort packageIndex, int index)
        //============================================================================================


        //============================================================================================
        // 슬롯 갯수 계산
        //============================================================================================
        /// <summary>
        /// 가방의 슬롯 갯수 계산
        /// </summary>
        /// <param name="packageIndex">패키지 인덱스</param>
        /// <returns>슬롯을 표시하기 위한 수</returns>
        private static int CalculateSlotCount(ushort packageIndex)
        {
            // Slot count depends on whether the package's place is limited. A limited place shows
            // the larger of bag size and numerable item count. An unlimited place shows whole
            // pages of 1000 slots.
            int slotCount = Logic.Static.Entity.User.Bag.Size;
            int numerableItemCount = Logic.Static.Entity.User.Bag.NumerableItemCount;

            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex(packageIndex);

            if (false == packageInfo.Place.Flyweight.Limit.Value)
            {
                // Counts the whole bag item tree minus the numerable items, not only the items in
                // this package.
                int itemCount = Logic.Static.Entity.User.Bag.ItemTree.Count - numerableItemCount;

                // Integer division plus one always leaves at least one page. For example, 250
                // items give 250/1000+1 = 1 page, or 1000 slots, while exactly 1000 items give 2
                // pages, or 2000 slots.
                int pageCount = (itemCount / 1000) + 1;
                int totalCount = 1000 * pageCount;
                return totalCount;
            }

            // No numerable item is cut off. For example, size 60 with 72 numerable items gives 72
            // slots, and size 60 with 40 gives 60.
            return (slotCount > numerableItemCount) ? slotCount : numerableItemCount;
        }
        //=============================================================
        //============================================================================================


        //============================================================================================
        // 가방 - 탭 선택
        //============================================================================================
        public static void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab)
        {

            // Tab changes are ignored in the jewel combine and transform windows, where Open
            // locked the tabs.
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;
            if (sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelCombine ||
                sceneField.Bag.BagType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.JewelTransform)
            {
                return;
            }

            // **정렬
            // 가방 타입 구하기
            NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType bagType = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.Type;
            // 가방 타입에 따른 컨테이너
            NGameProcess.NField.NFunction.NTransactionSet.IBag strategyBag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(bagType);

            // 탭 갯신
            strategyBag.SelectTab(tab);

            // The old tab's package is sorted again before SelectedBagTabCode is overwritten, so
            // the old code must be read first. The old code is resolved with SearchCode, the new
            // one with Search.
            string oldTabName = NGameObject.NObject.Static.Instance.Field.Bag.SelectedBagTabCode;
            Logic.NTable.NFlyweight.NItem.Package.Flyweight oldPackageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchCode(oldTabName);
            ushort oldPackageIndex = oldPackageInfo.Index.Value;

            NGameProcess.NStatic.Bag.Sort(oldPackageIndex);


            // The new tab goes through SortBag, which also rebuilds TotalPackage for it before the
            // slot count and list are made.
            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tab.ToString()) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
            ushort packageIndex = packageInfo.Index.Value;
            // 아이템 정렬정보에 따른 가방 정렬
            SortBag(packageIndex);

            // 선택 탭 탭 정지
            sceneField.Bag.SelectedBagTabCode = tab.ToString();
            // The code is stored before the list is rebuilt because CallbackScroll reads
            // SelectedBagTabCode to choose between SetSlot and SetVirtualSlot.
            sceneField.Bag.Control.bag.Tab.Change((int)tab);

            // 현재 가방 탭의 슬롯 갯수 계산
            int slotCount = CalculateSlotCount(packageIndex);

            // 슬롯 갯수만큼 복제본 생성. 스크롤 리스트 초기화
            sceneField.Bag.Control.bag.ItemList.CreateList(slotCount);

            // Only the items currently shown get a fresh SelectBagItem handler; this method draws
            // no slot contents itself.
            foreach (UIListItem listItem in sceneField.Bag.Control.bag.ItemList.DraggablePanel.ShownList)
            {
                NGameObject.NControl.NTransactionSet.BagSlot bagSlot = listItem.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>();
                bagSlot.SlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagItem();
            }

            // 가방 슬롯, 아이템 갯수 표시
            NGameProcess.NField.NFunction.NTransactionSet.NBag.Common.UpdateSlotInfo();
        }
        //============================================================================================

        public static void RefreshShownList()
        {
            // Redraws only the list items now on screen after bag data has changed. It rebuilds
            // TotalPackage for the selected package without sorting again, then draws, virtualizes
            // or clears each shown slot by its Item.Index, as CallbackScroll does.
            NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType bagType = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.Type;
            NGameProcess.NField.NFunction.NTransactionSet.IBag strategyBag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(bagType);

            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;
            // Returns quietly when the field, its bag state or its bag control is missing.
            if(null == sceneField || null == sceneField.Bag || null == sceneField.Bag.Control)
            {
                return;
            }
            NGameObject.NControl.NTransactionSet.Bag bag = sceneField.Bag.Control.bag;

            string tabName = sceneField.Bag.SelectedBagTabCode;

            Logic.NTable.NFlyweight.NItem.Package.Flyweight packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tabName) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(packageInfo.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(tabName);

            // UpdateTotalPackage runs without Sort, so item positions from the last sort are kept.
            NGameProcess.NStatic.Bag.UpdateTotalPackage(packageInfo.Index.Value);

            foreach (UIListItem item in bag.ItemList.DraggablePanel.ShownList)
            {
                NGameObject.NControl.NTransactionSet.BagSlot bagSlot = item.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>();

                int index = bagSlot.Item.Index;
                // Indexes that are no longer in TotalPackage after the update are cleared.
                if (false == place.TotalPackage.DicItem.ContainsKey((uint)index))
                {
                    bagSlot.Clear();
                    continue;
                }

                NGameObject.NObject.NStatic.NBag.Package.Item staticItem = place.TotalPackage.DicItem[((uint)index)];
                Logic.NFeature.Item itemInfo = Logic.Static.Entity.User.Bag.GetItem(staticItem.Handle);

                if (tabName == staticItem.Flyweight.Package.Code.Value)
                {
                    strategyBag.SetSlot(bagSlot, itemInfo);
                }
                else
                {
                    strategyBag.SetVirtualSlot(bagSlot, itemInfo);
                }
            }
        } // public static void RefreshShownList()




        //============================================================================================
        // 탭별 new mark
        //============================================================================================
        public static void UpdateTabNewMark()
        {
            // Clears every tab's new mark, then lights the mark on each tab, other than the
            // selected one, that holds at least one item flagged IsNew. The selected tab never
            // shows a mark.
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;

            // Returns quietly when any part of the field or bag control needed for the tabs is
            // missing.
            if(null == sceneField || null == sceneField.Control || null == sceneField.Bag || null == sceneField.Bag.Control)
            {
                return;
            }

            string tabName = sceneField.Bag.SelectedBagTabCode;

            foreach (GameObject tab in sceneField.Bag.Control.bag.Tab.arrObj)
            {
                NGameObject.NControl.NTransactionSet.NBag.Tab tabButton = tab.GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
                tabButton.NewMark.SetActive(false);
            }

            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, NGameObject.NObject.NStatic.NBag.Place> placePair in NGameObject.NObject.Static.Instance.Global.Bag)
            {
                foreach (KeyValuePair<string, NGameObject.NObject.NStatic.NBag.Package> packagePair in placePair.Value)
                {
                    string tab = packagePair.Key;
                    if (tab == tabName)
                    {
                        continue;
                    }

                    foreach (KeyValuePair<uint, NGameObject.NObject.NStatic.NBag.Package.Item> itemPair in packagePair.Value.DicItem)
                    {
                        NGameObject.NObject.NStatic.NBag.Package.Item staticItem = itemPair.Value;
                        if (true == staticItem.IsNew)
                        {
                            // The tab is found by parsing the item's package code as an ETab name.
                            // Enum.Parse throws for a code that is not an ETab name, so packages
                            // holding new items must use ETab names.
                            NGameObject.NControl.NTransactionSet.Bag.ETab eTab = (NGameObject.NControl.NTransactionSet.Bag.ETab)Enum.Parse(typeof(NGameObject.NControl.NTransactionSet.Bag.ETab), staticItem.Flyweight.Package.Code.Value);
                            NGameObject.NControl.NTransactionSet.NBag.Tab tabButton = sceneField.Bag.Control.bag.Tab.arrObj[(int)eTab].GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
                            tabButton.NewMark.SetActive(true);
                            // One new item is enough to light the tab, so the rest of that package
                            // is skipped.
                            break;
                        }
                    }
                }
            }
        } // public static void UpdateTabNewMark()
        //============================================================================================


        //============================================================================================
        // 가방 정렬
        //============================================================================================
        private static void SortBag(ushort packageIndex)
        {
            // Uses the coin sort when an EventCoinShop object exists on the field and its shop
            // list's ShopType is "EventCoinShop"; otherwise it uses the normal sort. Both paths
            // end with UpdateTotalPackage, so TotalPackage follows the new order before callers
            // read it.
            NGameObject.NObject.Field sceneField = NGameObject.NObject.Static.Instance.Field;

            bool hasCoin = false;
            if (sceneField.EventCoinShop != null)
            {
                ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopListInfo = sceneField.EventCoinShop.shopListFly.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
                hasCoin = (shopListInfo.ShopType.Value.Equals("EventCoinShop"));
            }
            if (hasCoin)
            {
                NGameProcess.NStatic.Bag.SortCoin(packageIndex);
            }
            else
            {
                NGameProcess.NStatic.Bag.Sort(packageIndex);
            }
            NGameProcess.NStatic.Bag.UpdateTotalPackage(packageIndex);
        } // private static void SortBag(ushort packageIndex)
        //============================================================================================
    }
}
