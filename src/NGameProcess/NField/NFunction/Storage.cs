/*
 * Drives the storage window on the field screen. It loads the storage panel, then the bag panel,
 * wires their buttons and fills the storage item list from the user's stored items. NewOpen starts
 * the load, LoadCompleteStorage chains the bag load, and LoadCompleteBag sets up handlers, the
 * list, sorting and the money board; ReCreate repeats only the list, sort and board steps.
 * SortPackage rebuilds the shared index-to-item map in Global.Storage, which ItemListCallback and
 * UpdateList read to fill each StorageSlot through SetSlot and its potential, upgrade, label and
 * ability helpers. Put and Pop update that map and one slot when a single item changes.
 */
using System.Collections.Generic;

using static Logic.Static;
using Logic.NFeature;
using UIBase.NComponent;
using UIBase.NObject.NList;
using Swift.Infra;
using NGameObject.NControl.NTransactionSet;
using Logic.NTable.NFlyweight.NPotential;
using NGameProcess.NField.NFunction.NStorage;

namespace NGameProcess.NField.NFunction
{
    public static class Storage
    {
        /// <summary>
        /// Shows the ability comparison badge on a slot. With no entries it shows nothing, with one
        /// entry it uses the single widget, and with two or more it uses the double widget.
        /// </summary>
        static void SetAbilityCompareInfo(StorageSlot slot, Logic.NFeature.Item item)
        {
            // Both widgets are hidden first, so every early return below leaves the slot with no
            // comparison badge.
            slot.AbilitySingle.Disable();
            slot.AbilityDouble.gameObject.SetActive(false);

            CompareAbility.AbilityObject ability;
            CompareAbility.SetAbilityCompareInfo(out ability, item.Base.Flyweight, item);
            
            // Nothing is shown when the comparison finds no ability data, when the player's job is
            // not in the item's job set, when the item requires a gender other than the player's,
            // or when the item is sealed.
            if (false == ability.Exist) { return; }

            if (!item.Base.Flyweight.Equip.JobSet.IsInclude((Entity.User.Property.Player.Job), item.Base.Flyweight))
            {
                return;
            }
            
            // A null GenderRef means the item has no gender restriction, so the check is skipped.
            if (item.Base.Flyweight.Equip.GenderRef != null)
            {
                if (false == item.Base.Flyweight.Equip.GenderRef.Equals(Entity.User.Property.Player.Gender))
                {
                    return;
                }
            }

            if (item.Equip.IsSealed) { return; }


            // i indexes both the entries and the double-widget rows. The first entry fills the
            // single widget and row 0, and a second entry switches the display to the double
            // widget.
            int i = 0;
            foreach (CompareAbility.AbilityObject.AblilityData exist in ability.AbilityList)
            {
                if (0 == i)
                {
                    slot.AbilitySingle.Enable();
                    slot.AbilitySingleIcon.SetSprite(exist.iconName, true);
                    slot.AbilitySingle.SetColor(exist.fontColor);
                    slot.AbilitySingle.SetText(exist.Value, false);
                }
                else
                {
                    // Runs for every entry after the first, so with two entries the single widget
                    // is hidden again and rows 0 and 1 of the double widget stay visible.
                    slot.AbilitySingle.Disable();
                    slot.AbilityDouble.gameObject.SetActive(true);
                }
                
                slot.AbilityDoubleIconList[i].SetSprite(exist.iconName, true);
                slot.AbilityDoubleTextList[i].SetColor(exist.fontColor);
                slot.AbilityDoubleTextList[i].SetText(exist.Value, false);

                ++i;
            }
        }
        /// <summary>
        /// Sets the potential icon from the item's potential grade. Non-equipment and equipment
        /// with no potential table hide it, and unappraised equipment shows the default icon.
        /// </summary>
        public static void SetPotentialInfo(StorageSlot slot, Logic.NFeature.Item item)
        {
            if (item.Equip == null)
            {
                slot.Potential.Disable();
                return; 
            }

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;
            if (flyweight.Equip.Potential.Null) { slot.Potential.Disable(); return; }
            // GetValued false keeps the icon visible but in its default look instead of a grade
            // icon.
            if (false == item.Equip.GetValued())
            {
                slot.Potential.Enable();
                slot.Potential.SetDefault();
                return; 
            }
            slot.Potential.Enable();

            ushort potentialGrade = item.Equip.GetPotentialGrade();
            // The grade number from the item is looked up in the PotentialGrade table to get the
            // bag icon name.
            PotentialGrade.BinaryFlyweight bagPotentialGrade = PotentialGrade.Static.Instance.IndexContainer[potentialGrade];
            // If the grade has no table entry, the icon stays enabled and keeps whatever sprite it
            // last had.
            if (null == bagPotentialGrade) { return; }
            slot.Potential.SetSprite(bagPotentialGrade.BagIconName, false);
        }
        /// <summary>
        /// Sets the upgrade badge. It is hidden for non-equipment, for another job's gear, for gear
        /// with no upgrade table and for gear with zero upgrades. Sealed gear shows the destroyed
        /// marker instead. Otherwise the badge shows the upgrade count, or "M" at the maximum.
        /// </summary>
        public static void SetUpgradeInfo(StorageSlot slot, Logic.NFeature.Item item)
        {
            if (item.Equip == null)
            {
                slot.Upgrade.Disable();
                slot.UpgradeDestroyed.SetActive(false);
                return;
            }

            if (!item.Base.Flyweight.Equip.JobSet.IsInclude((Entity.User.Property.Player.Job), item.Base.Flyweight))
            {
                slot.Upgrade.Disable();
                slot.UpgradeDestroyed.SetActive(false);
                return;
            }

            if (item.Base.Flyweight.Equip.Upgrade.Null) { slot.Upgrade.Disable(); slot.UpgradeDestroyed.SetActive(false); return; }

            // A count of 0 means the item has not been upgraded yet, so no number is shown.
            if (0 == item.Equip.Count)
            {
                slot.Upgrade.Disable();
                slot.UpgradeDestroyed.SetActive(false);
                return;
            }
            // Sealed gear is checked after the zero-count test, so sealed gear with no upgrades
            // shows no destroyed marker.
            if (item.Equip.IsSealed)
            {
                slot.Upgrade.Disable();
                slot.UpgradeDestroyed.SetActive(true);
                return; 
            }
            slot.UpgradeDestroyed.SetActive(false);

            // The count is compared with the table's maximum. With MaxLevel 10, a count of 10
            // shows "M" and a count of 3 shows "3".
            if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.Count)
            {
                slot.Upgrade.SetText("M", false);
                slot.Upgrade.Enable();
                return;
            }
                                
            slot.Upgrade.SetText(item.Equip.Count, false);
            slot.Upgrade.Enable();
        }
        /// <summary>
        /// Sets the masterpiece label icon. It is hidden for non-equipment, for gear whose table
        /// has no masterpiece entry and for gear with no label assigned.
        /// </summary>
        public static void SetLabelInfo(StorageSlot slot, Logic.NFeature.Item item)
        {
            if (item.Equip == null)
            {
                slot.Label.Disable();
                return;
            }

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;
            
            if (flyweight.Equip.MasterPiece.Null) { slot.Label.Disable(); return; }
            // The label is enabled before the label lookup and disabled again if the item carries
            // no label flyweight.
            slot.Label.Enable();

            Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight labelFlyweight = item.Equip.LabelFlyweight;
            if (null == labelFlyweight) { slot.Label.Disable(); return; }

            slot.Label.SetSprite(labelFlyweight.IconName.Value, false);
        }
        /// <summary>
        /// Fills one storage slot from an item: count, icon, grade, trade mark and selection mark,
        /// then the potential, upgrade, label and ability-compare parts.
        /// </summary>
        static void SetSlot(StorageSlot slot, Logic.NFeature.Item item)
        {
            // The client-side pair of the item flyweight supplies the icon and grade data. The
            // logic-side flyweight is still used for trade and owner checks.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            int stackCount = Logic.NFeature.Item.GetStackCount(item);
            // A stack of 1 shows no number, so a single item has a blank count, while a stack of 5
            // shows "5".
            string countString = (1 == stackCount) ? string.Empty : stackCount.ToString();
            slot.ItemCount.SetText(countString, false);
            slot.ItemIcon.SetSpriteCustomSize(flyweight.IconName, 2);
            // The grade icon needs both equipment data and a grade entry; if either is missing the
            // icon is hidden.
            if ((flyweight.Equip.Null) || (null == flyweight.Equip.Grade))
            {
                slot.Grade.Disable();
            }
            else
            {
                slot.Grade.Enable();

                ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = flyweight.Equip.Grade;
                slot.Grade.SetSprite(grade.IconName.Value, false);
            }

            // The "cannot use" mark is cleared first, and the two checks below turn it back on
            // only for a player who does not own the item.
            slot.ImpossibleMarkBlack.SetActive(false);

            bool beOwner = (Entity.User.Property.Player.CharNo == (ulong)item.Base.OwnerNo);
            // The mark is shown when an item that cannot be traded belongs to another character,
            // compared by character number against OwnerNo.
            if ((false == item.Base.Flyweight.Trade) && (false == beOwner))
            {
                slot.ImpossibleMarkBlack.SetActive(!beOwner);
            }

            // A bound item shows the mark to non-owners and hides it for its owner.
            if (item.Base.IsBind)
            {
                slot.ImpossibleMarkBlack.SetActive(!beOwner);
            }

            // The selection mark follows membership in the storage panel's SelectList, so
            // ClearSelectList must refresh the slots after clearing it.
            slot.SelectMark.SetActive(NGameObject.NObject.Static.Instance.Field.Storage.SelectList.IsContains(item));
            
            SetPotentialInfo(slot, item);

            SetUpgradeInfo(slot, item);

            SetLabelInfo(slot, item);

            SetAbilityCompareInfo(slot, item);
        }
        /// <summary>
        /// Per-index fill callback for the storage list, with the same rules as UpdateList: slots
        /// past the storage size are hidden, indexes with no mapped item are cleared, and mapped
        /// items are drawn and shown.
        /// </summary>
        static void ItemListCallback(UIListItem item, int index)
        {
            StorageSlot slot = item.GetComponent<StorageSlot>();
            Dictionary<uint, NGameObject.NObject.NStatic.Storage.Item> dicInventory = NGameObject.NObject.Static.Instance.Global.Storage.DicItem;
            int totalSize = Entity.User.Storage.TotalSize;
            // Visibility is set from the size first, but an index that has an item is made visible
            // below whatever the size says.
            slot.SetActive((index < totalSize));
            if (dicInventory.ContainsKey((uint)index) == false)
            {
                slot.Clear();
            }
            else
            {
                // The map gives a handle for the index, and the handle finds the item in the
                // user's item tree.
                Logic.NFeature.Item itemTmp = Entity.User.Storage.ItemTree[dicInventory[(uint)index].Handle];
                
                SetSlot(slot, itemTmp);

                slot.SetActive(true);
            }
        }
        /// <summary>
        /// Starts opening the storage window. It does nothing while the storage popup is open or
        /// while a storage panel is already set.
        /// </summary>
        public static void NewOpen()
        {           
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null != fieldObject.StoragePopup) 
            { 
                return;
            }

            // 두 번 열림을 방지한다.
            if (null != fieldObject.Storage)
            {
                return;
            }

            // Load's return value is stored right away, so a second call made before loading
            // finishes hits the guard above. LoadCompleteStorage continues the setup when loading
            // is done.
            fieldObject.Storage = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Storage>.Load(LoadCompleteStorage);
        }
        /// <summary>
        /// Second step of opening: once the storage panel is loaded, it starts loading the bag
        /// panel with LoadCompleteBag as the next step.
        /// </summary>
        public static void LoadCompleteStorage(NGameObject.NObject.NField.NControl.Storage objectControl)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            // The loaded object must be the one whose Load result was stored in Storage, so that
            // field has to be set by the time this callback runs.
            Trace.Assert(objectControl == fieldObject.Storage);
            fieldObject.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }
        /// <summary>
        /// Last step of opening. It nests the bag under the storage panel, assigns a handler to
        /// every storage and bag button, sets the initial button and blinder state, builds the item
        /// list, sorts it by the default tab and opens the money bag.
        /// </summary>
        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == fieldObject.Bag);
            UnityEngine.GameObject bag = objectControl.Resource.Value;
            // Parenting the bag object under the storage control moves it with the storage window.
            bag.transform.parent = fieldObject.Storage.Control.transform;
            fieldObject.Storage.Control.Enable(true);

            fieldObject.Storage.Control.storage.WithdrawalButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.WithdrawalMoney();
            fieldObject.Storage.Control.storage.DepositButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.DepositMoney();

            fieldObject.Storage.Control.storage.SlotPlusButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.ExpandSlot();

            fieldObject.Storage.Control.storage.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.Store();
            fieldObject.Storage.Control.storage.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.Withdraw();

            fieldObject.Storage.Control.storage.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.Confirm();
            fieldObject.Storage.Control.storage.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.Cancel();

            fieldObject.Storage.Control.storage.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.SelectTab());

            fieldObject.Bag.Control.bag.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
            fieldObject.Bag.Control.bag.ExpandButton.Handler   = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Expand();
            fieldObject.Bag.Control.bag.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagTab());
            fieldObject.Bag.Control.bag.GoldLeafInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowGoldLeafInfo();
            fieldObject.Bag.Control.bag.MethoInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowMethoInfo();
            fieldObject.Bag.Control.bag.BuyMethoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.BuyMetho();
            fieldObject.Bag.Control.bag.CashInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowCashInfo();
          
            fieldObject.Bag.Control.Enable(true);

            // The window opens in no mode: both blinders off, confirm and cancel off, store and
            // withdraw on, and the bag's disassemble and sell buttons off. The Mode set below
            // matches this.
            fieldObject.Storage.Control.storage.StorageBlinder.SetActive(false);
            fieldObject.Storage.Control.storage.BagBlinder.SetActive(false);

            fieldObject.Storage.Control.storage.ConfirmButton.Disable();
            fieldObject.Storage.Control.storage.CancelButton.Disable();
            fieldObject.Storage.Control.storage.WithdrawButton.Enable();
            fieldObject.Storage.Control.storage.StoreButton.Enable();
            fieldObject.Bag.Control.bag.DisassembleButton.Disable();
            fieldObject.Bag.Control.bag.ItemSellShopButton.Disable();
            

            fieldObject.Storage.Mode = NGameObject.NObject.NField.NControl.Storage.EStorageMode.None;
            // The expand button is enabled only when the bag flyweight has a next size to grow
            // into.
            fieldObject.Bag.Control.bag.ExpandButton.SetState(!(null == Entity.User.Bag.Flyweight.Next), true);

            // 스토리지 셋팅 check.
            CUIList itemList = fieldObject.Storage.Control.storage.ItemList;
            // Slot count is the base size plus expanded slots. For example, 20 base and 10
            // expanded create 30 list entries.
            int totalSize = Entity.User.Storage.BasesSize + Entity.User.Storage.Flyweight.ExpandedSlot.Value;
            itemList.CreateList(totalSize);
            // The list must be created and given its callback before UpdateList, which walks the
            // list's shown items.
            itemList.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.SelectItem());
            itemList.SetCallback(ItemListCallback);
                                    
            // default tab 설정.
            NGameObject.NControl.NTransactionSet.Storage.ETab defaultTab = NGameObject.NControl.NTransactionSet.Storage.DEFAULT_TAB;
            // The package entry is found by the default tab's enum name, and its index becomes the
            // filter that puts that package's items first.
            Logic.NTable.NFlyweight.NItem.Package.Flyweight pkg = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(defaultTab.ToString()) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
            ushort packageIndexFilter = pkg.Index.Value;
            fieldObject.Storage.Control.storage.Tab.Change((int)defaultTab);            
            // SortPackage rebuilds the index-to-item map, so it has to run before UpdateList reads
            // that map.
            SortPackage(packageIndexFilter);
            UpdateList();

            // Black Board.
            bool isAnim = false;
            UpdateBoard(isAnim);

            // Slot Information.
            UpdateSlotInfo();

            // Open money bag.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Storage);
        }
        /// <summary>
        /// Rebuilds the list of an open storage window with the current slot count and resets it to
        /// the default tab. Handlers and the money bag are left as LoadCompleteBag set them.
        /// </summary>
        public static void ReCreate()
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.Storage) { return; }

            // 스토리지 셋팅 check.
            CUIList itemList = fieldObject.Storage.Control.storage.ItemList;
            int totalSize = Entity.User.Storage.BasesSize + Entity.User.Storage.Flyweight.ExpandedSlot.Value;
            itemList.CreateList(totalSize);
            itemList.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetStorage.SelectItem());
            itemList.SetCallback(ItemListCallback);
                                    
            // default tab 설정.
            NGameObject.NControl.NTransactionSet.Storage.ETab defaultTab = NGameObject.NControl.NTransactionSet.Storage.DEFAULT_TAB;
            Logic.NTable.NFlyweight.NItem.Package.Flyweight pkg = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(defaultTab.ToString()) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
            ushort packageIndexFilter = pkg.Index.Value;
            fieldObject.Storage.Control.storage.Tab.Change((int)defaultTab);            
            SortPackage(packageIndexFilter);
            UpdateList();

            // Black Board.
            bool isAnim = false;
            UpdateBoard(isAnim);

            // Slot Information.
            UpdateSlotInfo();
        }
        /// <summary>
        /// Redraws every slot currently shown in the storage list from the index-to-item map. Slots
        /// past the storage size are hidden, and empty indexes are cleared.
        /// </summary>
        public static void UpdateList()
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            var list = fieldObject.Storage.Control.storage.ItemList.DraggablePanel.ShownList;
            Dictionary<uint, NGameObject.NObject.NStatic.Storage.Item> dicInventory = NGameObject.NObject.Static.Instance.Global.Storage.DicItem;
            int totalSize = Entity.User.Storage.TotalSize;
            foreach (UIListItem item in list)
            {
                StorageSlot slot = item.GetComponent<StorageSlot>();
                // An index at or past TotalSize is hidden unless the map has an item there, in
                // which case the slot is shown again below.
                slot.SetActive(item.Index < totalSize);
                if (dicInventory.ContainsKey((uint)item.Index) == false)
                {
                    slot.Clear();
                    continue;
                }
                Logic.NFeature.Item itemTmp = Entity.User.Storage.ItemTree[dicInventory[(uint)item.Index].Handle];
                
                SetSlot(slot, itemTmp);
                
                slot.SetActive(true);
            }
        }
        /// <summary>
        /// Shows the stored money on the board, either as an animated count or as formatted text
        /// set at once.
        /// </summary>
        public static void UpdateBoard(bool isAnim)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            long money = Entity.User.Storage.Money;
            if (isAnim)
            {
                // The signed money value is cast to ulong for both the animated and the formatted
                // display.
                fieldObject.Storage.Control.storage.WithdrawalValue.SetAnimText((ulong)money, 1.0f, UIBase.NComponent.EAnimType.Money);
            }
            else
            {
                string text = Common.FormatMoneyType((ulong)money);
                fieldObject.Storage.Control.storage.WithdrawalValue.SetText(text, false);
            }
        }
        /// <summary>
        /// Returns the largest deposit allowed: the smaller of the bag's money and the storage
        /// limit's free room. With a limit of 1000, 700 stored and 500 in the bag, the result is
        /// 300.
        /// </summary>
        public static long GetPossibleDepositMoney()
        {
            long storageMoney = Entity.User.Storage.Money;
            long storageLimit = Entity.User.Property.Player.Level.Level.AssetLimit.Storage.Metho.Value;
            long bagMoney = Entity.User.Bag.Money;
            long storageRemains = storageLimit - storageMoney;
            // When the free room equals the bag money, either value is returned, since they are
            // the same.
            long canMoneyMax = ((storageRemains > bagMoney) ? bagMoney : storageRemains);
            
            return canMoneyMax;
        }
        /// <summary>
        /// Returns the largest withdrawal allowed: the smaller of the stored money and the bag
        /// limit's free room. With a bag limit of 1000, 900 in the bag and 400 stored, the result
        /// is 100.
        /// </summary>
        public static long GetPossibleWithdrawalMoney()
        {
            long storageMoney = Entity.User.Storage.Money;
            long bagMoney = Entity.User.Bag.Money;
            long bagLimit = Entity.User.Property.Player.Level.Level.AssetLimit.Bag.Metho.Value;
            long bagRemains = bagLimit - bagMoney;
            long canMoneyMax = ((bagRemains > storageMoney) ? storageMoney : bagRemains);
            return canMoneyMax;
        }

        /// <summary>
        /// Runs the comparers in list order and returns the first nonzero result. If all return 0,
        /// it falls back to ItemNo so tied items still get a fixed order when their numbers differ.
        /// </summary>
        static int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2, List<ICompare> listFunction)
        {
            foreach(ICompare compare in listFunction)
            {
                int result = compare.Compare(item1, item2);
                if (0 == result)
                {
                    continue;
                }
                return result;
            }

            return item1.Base.ItemNo.CompareTo(item2.Base.ItemNo);
        }

        /// <summary>
        /// Sorts all stored items with package first, then class, order, index and count, and
        /// rebuilds the shared index-to-item map in that order. UpdateList and ItemListCallback
        /// draw slots from this map.
        /// </summary>
        public static void SortPackage(ushort packageIndex)
        {
            List<ICompare> listFunction = new List<ICompare>();
            // The package comparer gets packageIndex, so the sort depends on the selected tab's
            // package.
            listFunction.Add(new ComparePackage(packageIndex));
            listFunction.Add(new CompareClass());
            listFunction.Add(new CompareOrder());
            listFunction.Add(new CompareIndex());
            listFunction.Add(new CompareCount());

            List<Logic.NFeature.Item> listItem = new List<Logic.NFeature.Item>();
            foreach (var item in Entity.User.Storage.ItemTree)
            {
                listItem.Add(item.Value);
            }
            listItem.Sort((Logic.NFeature.Item item1, Logic.NFeature.Item item2) => { return Compare(item1, item2, listFunction); });

            // The map is cleared before re-adding, so each item is put in only once and in sorted
            // order.
            NGameObject.NObject.Static.Instance.Global.Storage.DicItem.Clear();
            foreach (var item in listItem)
            {                
                NGameObject.NObject.Static.Instance.Global.Storage.Put(item.Base.ItemNo, item.Base.Flyweight);
            }            
        }
        /// <summary>
        /// Writes "used / total" on the slot counter. For example, 12 items with 20 base and 10
        /// expanded slots shows "12 / 30". It does nothing when the storage window is not open.
        /// </summary>
        public static void UpdateSlotInfo()
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.Storage) { return; }

            int totalSize = Entity.User.Storage.BasesSize + Entity.User.Storage.Flyweight.ExpandedSlot.Value;
            int itemCount = Entity.User.Storage.ItemTree.Count;
            fieldObject.Storage.Control.storage.SlotInfoDouble.SetText(itemCount + " / " + totalSize, false);
        }
        /// <summary>
        /// Free slots are the base plus expanded slots minus the items held. With 30 slots and 12
        /// items, 18 remain.
        /// </summary>
        public static int GetRemainSpace()
        {
            int totalSize = Entity.User.Storage.BasesSize + Entity.User.Storage.Flyweight.ExpandedSlot.Value;
            int itemCount = Entity.User.Storage.ItemTree.Count;
            
            return totalSize - itemCount;
        }
        /// <summary>
        /// Adds one item to the index-to-item map and redraws only its slot. Item detail popups are
        /// closed first.
        /// </summary>
        public static void Put(Logic.NFeature.Item item)
        {
            // Put returns the list index that is used below to find the item's slot.
            uint index = NGameObject.NObject.Static.Instance.Global.Storage.Put(item.Base.ItemNo, item.Base.Flyweight);
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null != fieldObject.ItemInfoPopup)
            { 
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldObject.ItemInfoPopup);
                fieldObject.ItemInfoPopup = null;
            }

            if (null != fieldObject.BoxInfoPopup)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BoxInfoPopup>.Unload(fieldObject.BoxInfoPopup);
                fieldObject.BoxInfoPopup = null;
            }
            if (null != fieldObject.ItemPopup)
            { 
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
            }

            // When the storage panel is not active, the map is still updated but the slot and
            // counter are not. They are refreshed on the next UpdateList or ReCreate.
            if (false == fieldObject.Storage.Control.storage.gameObject.activeInHierarchy)
            { 
                return; 
            }
            // GetListItem returns null when no slot object exists for the index. In that case only
            // the counter is refreshed.
            StorageSlot slot = fieldObject.Storage.Control.storage.GetListItem((int)index);
            if (null != slot)
            {
                SetSlot(slot, item);
            }
            UpdateSlotInfo();
        }
        /// <summary>
        /// Removes one item from the index-to-item map and clears its slot. It closes item popups
        /// like Put, and it also returns early when the storage window or its control is gone.
        /// </summary>
        public static void Pop(Logic.NFeature.Item item)
        {
            // Pop returns the list index the item had, so that slot can be cleared.
            uint index = NGameObject.NObject.Static.Instance.Global.Storage.Pop(item.Base.ItemNo);

            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null != fieldObject.ItemInfoPopup)
            {   
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldObject.ItemInfoPopup);
                fieldObject.ItemInfoPopup = null;
            }

            if (null != fieldObject.BoxInfoPopup)
            {   
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BoxInfoPopup>.Unload(fieldObject.BoxInfoPopup);
                fieldObject.BoxInfoPopup = null;
            }

            if (null != fieldObject.ItemPopup)
            {
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
            }

            if (fieldObject.Storage == null || null == fieldObject.Storage.Control) { return;}
            if (false == fieldObject.Storage.Control.storage.gameObject.activeInHierarchy)
            {
                return;
            }

            StorageSlot slot = fieldObject.Storage.Control.storage.GetListItem((int)index);
            if (null != slot)
            {
                slot.Clear();
            }
            UpdateSlotInfo();
        }
        /// <summary>
        /// Stores the new storage mode and switches the blinders and buttons. None uncovers both
        /// sides, Store covers the storage side and turns off the store button, and Withdraw covers
        /// the bag side and turns off the withdraw button. Any other mode changes only the stored
        /// value.
        /// </summary>
        public static void ChangeMode(NGameObject.NObject.NField.NControl.Storage.EStorageMode mode)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.Storage.Mode = mode;
            NGameObject.NControl.NTransactionSet.Storage storageObject = fieldObject.Storage.Control.storage;
            if (NGameObject.NObject.NField.NControl.Storage.EStorageMode.None == mode)
            {
                storageObject.BagBlinder.SetActive(false);
                storageObject.StorageBlinder.SetActive(false);
                storageObject.WithdrawButton.SetState(true, true);
                storageObject.StoreButton.SetState(true, true);
            }
            else if (NGameObject.NObject.NField.NControl.Storage.EStorageMode.Store == mode)
            {
                storageObject.BagBlinder.SetActive(false);
                storageObject.StorageBlinder.SetActive(true);
                storageObject.WithdrawButton.SetState(true, true);
                storageObject.StoreButton.SetState(false, true);
            }
            else if (NGameObject.NObject.NField.NControl.Storage.EStorageMode.Withdraw == mode)
            {
                storageObject.BagBlinder.SetActive(true);
                storageObject.StorageBlinder.SetActive(false);
                storageObject.WithdrawButton.SetState(false, true);
                storageObject.StoreButton.SetState(true, true);
            }
        }
        /// <summary>
        /// Clears the selection, then redraws the storage slots and the bag's shown list, because
        /// both draw their selection marks from this list.
        /// </summary>
        public static void ClearSelectList()
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.Storage.SelectList.Clear();
            UpdateList();
            NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();
        }
    }
}
