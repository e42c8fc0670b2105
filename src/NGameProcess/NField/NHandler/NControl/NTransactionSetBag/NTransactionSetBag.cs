namespace NGameProcess.NField.NHandler.NControl.NTransactionSetBag {
    using System.Collections.Generic;

    using NBase.NObject;

    using UIBase.NComponent;

    using UnityEngine;

    using NGameObject.NControl.NTransactionSet;
    using NGameObject.NControl.NTransactionSet.NPet;
    using NGameObject.NObject.NField.NControl.NCommon;
    using NGameObject.NResource;

    using NGameProcess.NField.NFunction.NResource.NUI;

    using ClientLogic.Table.NFlyweight.NMessage;

    // Botton의 Handler
    // Another version of Close and Expand; Close.cs and Expand.cs beside this file are the ones built.
#if NTRANSACTIONSETBAG_OTHER_VERSION
    // NTransactionSet > Bag > Close
    public class Close : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        /// <summary>
        /// Only the release does anything; down, long-press and hover are left empty as the
        /// IHandler interface requires them.
        /// </summary>
        public void OnUp() {
            // The bag closes first. Then the acceptable-quest grid is reset and the new-quest
            // check runs again, so quests that became acceptable while the bag was open show up.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            
            QuestDataGridSet dataGrid = NGameProcess.NField.NFunction.Quest.Data.NewAcceptableQuest;
            dataGrid.Control.Reset();
            Logic.Static.Entity.User.Quest.SetNewQuestCheck();
        }
    }
    
    // NTransactionSet > Bag > Expand
    public class Expand : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {            
            // The expansion is applied first, so the Flyweight.Next read below already sees the
            // new bag size.
            Logic.Static.Entity.User.Bag.Expand();
            
            Common.PlayUiSound("T_Bag_Expand");
            // A null Next means the bag is at its last size. The expand button is then turned off
            // so it cannot be pressed again.
            if (null != Logic.Static.Entity.User.Bag.Flyweight.Next) {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                field.Bag.Control.bag.ExpandButton.SetState(true, true);
            }
            else {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                field.Bag.Control.bag.ExpandButton.SetState(false, true);
            }
            // Refresh runs last so the slot grid is redrawn at the size just set.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Refresh();
        }
    }
#endif
    
    // NTransactionSet > Bag > Tab
    public class SelectBagTab : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {
            // The pressed tab button carries its ETab value in Key. Casting it assumes Temp is the
            // tab button that was just pressed.
            NGameObject.NControl.NTransactionSet.Bag.ETab tab = (NGameObject.NControl.NTransactionSet.Bag.ETab)UIBase.NComponent.Static.Instance.Temp.Key;           
            NGameProcess.NField.NFunction.NTransactionSet.Bag.SelectTab(tab);
        }
    }
    
    // NTransactionSet > Bag > BagItemButton
    public class SelectBagItem : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            
            CUIButton temp = UIBase.NComponent.Static.Instance.Temp;
            // Temp can be null or not a bag slot. In either case the press is ignored before any
            // lookup.
            if (null == temp) {
                return;
            }
            
            BagSlot slot = temp.GetComponent<BagSlot>();
            if (null == slot) {
                return;
            }

            string packageCategoryCode = field.Bag.SelectedBagTabCode;
            // The package flyweight is found by the code of the selected tab. The cast result is
            // used without a null check, so every tab code must exist in the Package table.
            Logic.NTable.NFlyweight.NItem.Package.Flyweight category = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(packageCategoryCode) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;

            // Both the package index and the slot's item index are passed. SelectSlot can then
            // tell which tab the slot belongs to.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.SelectSlot(slot, category.Index.Value, slot.Item.Index);
        }
    }
    
    // NTransactionSet > Bag > ShowGoldLeafInfo
    public class ShowGoldLeafInfo : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_GoldLeafDesc");
        }
    }
    
    // NTransactionSet > Bag > ShowMureungInfo
    public class ShowMureungInfo : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_MureungDesc");
        }
    }

    // NTransactionSet > Bag > ShowMethoInfo
    public class ShowMethoInfo : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup is already open or still loading. A second press must not start another
            // load.
            if (null != field.BagMethoPopup) {
                return;
            }
            
            // The field is set right away to the loader's handle, before loading finishes. This
            // blocks repeated presses, and LoadComplete asserts that it is still the same object.
            field.BagMethoPopup = Loader<NGameObject.NObject.NField.NControl.BagMethoPopup>.Load(this.LoadComplete);
        }
        
        /// <summary>
        /// Load callback. It fills the popup with the current bag money and the bag money limit for
        /// the player's level.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.BagMethoPopup objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // If the popup was unloaded or replaced during the load, this callback belongs to an
            // object that is no longer current.
            Swift.Infra.Trace.Assert(objectControl == field.BagMethoPopup);
            field.BagMethoPopup.Control.Enable(true);
            field.BagMethoPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagMethoPopup.Close();
            
            long money1 = Logic.Static.Entity.User.Bag.Money;
            // The money is cast to ulong for formatting. A negative balance would turn into a huge
            // number.
            string money = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)money1);
            
            int max1 = Logic.Static.Entity.User.Property.Player.Level.Level.AssetLimit.Bag.Metho.Value;
            string max = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)max1);
            
            field.BagMethoPopup.Control.Metho.SetText(money, false);
            field.BagMethoPopup.Control.MaxMetho.SetText(max, false);
        }

        /// <summary>
        /// Callback for the raw-asset loading path. The UI object is registered through
        /// LoadCompleteUI first, so that BagMethoPopup is set before it is used here.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, IContext context) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.BagMethoPopup.Control.Enable(true);
            field.BagMethoPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagMethoPopup.Close();
            
            long money1 = Logic.Static.Entity.User.Bag.Money;
            string money = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)money1);
            
            int max1 = Logic.Static.Entity.User.Property.Player.Level.Level.AssetLimit.Bag.Metho.Value;
            string max = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)max1);
            
            field.BagMethoPopup.Control.Metho.SetText(money, false);
            field.BagMethoPopup.Control.MaxMetho.SetText(max, false);
            
            // Only this path applies the UI font, because this object was built from a raw asset.
            NControl.Common.SetFont(field.BagMethoPopup.Control);
        }
    }
    
    // Another version of BuyMetho (its popup is in no other file); BuyMetho.cs beside this file is the one built.
#if NTRANSACTIONSETBAG_OTHER_VERSION
    // NTransactionSet > Bag > BuyMetho
    public class BuyMetho : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            // If the battler is disabled, the popup is refused with the same notice used for
            // auto-move.
            if(false == Logic.Static.Entity.User.Property.Battler.IsEnable) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup is already open or loading, so the press is ignored.
            if (null != field.BuyMethoPopup) {
                return;
            }
            
            field.BuyMethoPopup = Loader<NGameObject.NObject.NField.NControl.BuyMethoPopup>.Load(this.LoadComplete);
        }
        
        public void LoadComplete(NGameObject.NObject.NField.NControl.BuyMethoPopup objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BuyMethoPopup);
            field.BuyMethoPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBuyMethoPopup.Buy();
            field.BuyMethoPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NBuyMethoPopup.Close();
            
            long money1 = Logic.Static.Entity.User.Bag.Money;
            string money = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)money1);
            // Here the limit comes from GetBagMoneyMaxLimit, not from the level asset-limit table
            // that ShowMethoInfo uses.
            int max1 = NGameProcess.NField.NFunction.Character.GetBagMoneyMaxLimit();
            string max = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)max1);
            field.BuyMethoPopup.Control.Metho.SetText(money, false);
            field.BuyMethoPopup.Control.MaxMetho.SetText(max, false);
            
            long cash1 = Logic.Static.Entity.User.Cash.Value;
            string cash = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)cash1);
            field.BuyMethoPopup.Control.Cash.SetText(cash, false);
            
            // The buyable amount is the smaller of the current money and the space left under the
            // cap. Example: money 700 and max 1000 give min(700, 300) = 300. If money is above max
            // the result is negative, and the ulong cast below turns it into a huge value.
            long left1 = System.Math.Min(Logic.Static.Entity.User.Bag.Money, max1 - money1);
            string left = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)left1);
            field.BuyMethoPopup.Control.CanBuyMetho.SetText(left, false);
            // The gold price is a fixed text here. The raw-asset callback below shows a different
            // fixed value.
            field.BuyMethoPopup.Control.Gold.SetText("300", false);
            
            // The popup is enabled only after every field is filled, so it never appears
            // half-filled.
            field.BuyMethoPopup.Control.Enable(true);
        }

        /// <summary>
        /// Raw-asset callback. The object is registered through LoadCompleteUI before Control is
        /// read.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, IContext context) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.BuyMethoPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBuyMethoPopup.Buy();
            field.BuyMethoPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NBuyMethoPopup.Close();
            
            long money1 = Logic.Static.Entity.User.Bag.Money;
            string money = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)money1);
            int max1 = NGameProcess.NField.NFunction.Character.GetBagMoneyMaxLimit();
            string max = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)max1);
            field.BuyMethoPopup.Control.Metho.SetText(money, false);
            field.BuyMethoPopup.Control.MaxMetho.SetText(max, false);
            
            long cash1 = Logic.Static.Entity.User.Cash.Value;
            string cash = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)cash1);
            field.BuyMethoPopup.Control.Cash.SetText(cash, false);
            
            long left1 = System.Math.Min(Logic.Static.Entity.User.Bag.Money, max1 - money1);
            string left = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)left1);
            field.BuyMethoPopup.Control.CanBuyMetho.SetText(left, false);
            field.BuyMethoPopup.Control.Gold.SetText("2000", false);

            field.BuyMethoPopup.Control.Enable(true);
        }
    }
#endif
    
    // NTransactionSet > Bag > ShowCashInfo
    public class ShowCashInfo : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp() {
            MessageType.Flyweight systemType = MessageType.Static.Instance.Container.SearchCode("Manage");
            // A fixed notice is shown with the "Manage" message type. The cash info itself is
            // never shown.
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("준비중입니다.", systemType);
        }
    }
    
    // NTransactionSet > Bag > ShowSuit
    public class ShowSuit : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        
        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The equipment view is already open or loading.
            if (null != field.Suit) {
                return;
            }
            // The load is chained: the equipment view loads first, and its callback then loads the
            // bag. The bag is parented under the view, so the view must exist first.
            field.Suit = Loader<NGameObject.NObject.NField.NControl.Suit>.Load(LoadCompleteSuit);
        }
        
        /// <summary>
        /// The bag load starts only after the equipment view is ready. LoadCompleteBag depends on
        /// field.Suit.Control.
        /// </summary>
        private static void LoadCompleteSuit(NGameObject.NObject.NField.NControl.Suit objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.Suit);
            
            field.Bag = Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }
        
        /// <summary>
        /// Builds the equipment-plus-bag screen. Screens that share the bag are removed first, so
        /// only one host holds the bag.
        /// </summary>
        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl) {
            // 기존 UI를 파괴하자.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.PotentialValuation) {
                Loader<NGameObject.NObject.NField.NControl.PotentialValuation>.Unload(field.PotentialValuation);
                field.PotentialValuation = null;
            }
            if (null != field.PotentialRevaluation) {
                Loader<NGameObject.NObject.NField.NControl.PotentialRevaluation>.Unload(field.PotentialRevaluation);
                field.PotentialRevaluation = null;
            }
            if (null != field.Disassemble) {
                Loader<NGameObject.NObject.NField.NControl.Disassemble>.Unload(field.Disassemble);
                field.Disassemble = null;
            }
            
            Swift.Infra.Trace.Assert(objectControl == field.Bag);
            
            GameObject bagResource = objectControl.Resource.Value;
            // The bag is re-parented under the equipment view. It then moves, shows and hides
            // together with that view.
            bagResource.transform.parent = field.Suit.Control.transform;
            
            field.Suit.Control.suit.EquipGroupSet.Link(new NTransactionSetSuit.SelectSuitItem());
            field.Suit.Control.suit.Tab.Link(new NTransactionSetSuit.SelectSuitTab());
            field.Suit.Control.suit.SwapButton.Handler = new NTransactionSetSuit.StatSwap();
            field.Suit.Control.suit.PetGroup.SlotTab.Link(new NTransactionSetPet.SelectSlotTab());
            field.Suit.Control.suit.PetGroup.UpgradePetButton.Handler = new NTransactionSetPet.UpgradePet();
            field.Suit.Control.suit.PetGroup.UpgradeEquipButton.Handler = new NTransactionSetPet.UpgradePetEquip();
            field.Suit.Control.suit.PetGroup.ExtendTimeButton.Handler = new NTransactionSetPet.ExtendPeriod();
            
            // Pet controls are set up before the potion slots, which are inside PetGroup.
            NGameProcess.NField.NFunction.Pet.PetControlInit();
            
            // 포션 슬롯 핸들러 부여
            field.Suit.Control.Enable(true);
            // The view is enabled before the potion widgets are read.
            AutoPotionStatus hpPotionStatus = field.Suit.Control.suit.PetGroup.HPPotionStatus;
            // Each potion status needs exactly one UI point per AutoPotion table row. The loop
            // below indexes PointList by row position.
            Swift.Infra.Trace.Assert(hpPotionStatus.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);
            AutoPotionStatus mpPotionStatus = field.Suit.Control.suit.PetGroup.MPPotionStatus;
            Swift.Infra.Trace.Assert(mpPotionStatus.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);
            hpPotionStatus.ItemButton.Handler = new NTransactionSetPet.HpPotion();
            hpPotionStatus.ItemRegistButton.Handler = new NTransactionSetPet.HpPotionEmpty();
            mpPotionStatus.ItemButton.Handler = new NTransactionSetPet.MpPotion();
            mpPotionStatus.ItemRegistButton.Handler = new NTransactionSetPet.MpPotionEmpty();
            // PointTree is filled by Add. Add throws on duplicate keys, so this setup must run
            // only once for each view instance.
            Dictionary<Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight, AutoPotionStatus.Point> hpPointList = field.Suit.Control.suit.PetGroup.HPPotionStatus.PointTree;
            Dictionary<Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight, AutoPotionStatus.Point> mpPointList = field.Suit.Control.suit.PetGroup.MPPotionStatus.PointTree;

            int index = 0;
            // Table order sets which on-screen point each rate goes to. Point i gets row i.
            foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container) {
                Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight potionFlyweight = flyweight as Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight;

                AutoPotionStatus.Point pointHP = hpPotionStatus.PointList[index];
                pointHP.Button.Handler = new NTransactionSetPet.SelectHpPotionUseRate(potionFlyweight);
                pointHP.Text.SetText(potionFlyweight.Rate.Value + "%", false);
                hpPointList.Add(potionFlyweight, pointHP);

                AutoPotionStatus.Point pointMP = mpPotionStatus.PointList[index];
                pointMP.Button.Handler = new NTransactionSetPet.SelectMpPotionUseRate(potionFlyweight);
                pointMP.Text.SetText(potionFlyweight.Rate.Value + "%", false);
                mpPointList.Add(potionFlyweight, pointMP);

                ++index;
            }
            
            // The mark is placed on the player's current HP and MP thresholds. The indexer throws
            // if a threshold is not among the table rows.
            Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight hpflyweight = Logic.Static.Entity.User.Property.Player.HpAutoPotionFlyweight;
            Swift.Infra.Trace.Assert(true == hpPotionStatus.PointTree.ContainsKey(hpflyweight));
            hpPotionStatus.LocateMark(hpPotionStatus.PointTree[hpflyweight]);
            Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight mpflyweight = Logic.Static.Entity.User.Property.Player.MpAutoPotionFlyweight;
            Swift.Infra.Trace.Assert(true == mpPotionStatus.PointTree.ContainsKey(mpflyweight));
            mpPotionStatus.LocateMark(mpPotionStatus.PointTree[mpflyweight]);
            
            field.Bag.Control.bag.CloseButton.Handler = new Close();
            field.Bag.Control.bag.ExpandButton.Handler = new Expand();
            field.Bag.Control.bag.Tab.Link(new SelectBagTab());
            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new BuyMetho();
            field.Bag.Control.bag.CashInfoButton.Handler = new ShowCashInfo();
            field.Bag.Control.bag.SuitButton.Handler = new ShowSuit();
            field.Bag.Control.bag.DisassembleButton.Handler = new ShowDisassemble();
            field.Bag.Control.bag.ItemSellShopButton.Handler = new ShowItemSellShop();
            // On this screen the sell-shop button is active. The disassembly button is shown in
            // its Active state.
            field.Bag.Control.bag.ItemSellShopButton.SetState(true, true);
            field.Bag.Control.bag.DisassembleButton.Basic.SetActive(false);
            field.Bag.Control.bag.DisassembleButton.Active.SetActive(true);
            
            field.Bag.Control.Enable(true);
            
            NGameObject.NControl.NTransactionSet.Suit.ETab tab = field.Suit.Control.suit.DEFAULT_TAB;
            // The tab is reset to the default and only the base equipment group is shown. Cash,
            // pet and jewel groups start hidden.
            field.Suit.Control.suit.Tab.Change((int)tab);
            
            field.Suit.Control.suit.ClearAllEquipGroupSprite();
            field.Suit.Control.suit.EquipGroup.SetActive(true);
            field.Suit.Control.suit.CashEquipGroup.SetActive(false);
            field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.InfoObject.SetActive(true);
            
            // The expand button stays live only while there is a next bag size.
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);
            
            field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
            field.Bag.Control.bag.SuitButton.Active.SetActive(true);
            string name = Logic.Static.Entity.User.Property.Player.CharName;
            // If the character has no name, the job name and user handle are shown instead, e.g.
            // "Warrior (1234)".
            if(string.IsNullOrEmpty(name)) {
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                name = flyweight.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
            }
            field.Suit.Control.suit.Name.SetText(name, false);
            field.Suit.Control.suit.Level.SetText(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString(), false);
            field.Suit.Control.suit.Starforce.SetText(Logic.Static.Entity.User.Property.Battler.Result.StarforceCount.ToString(), false);
            
            NGameProcess.NField.NFunction.Suit.UpdateSlotAll();
            NGameProcess.NField.NFunction.Suit.UpdateSlotPlusIcon();
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit);
            NGameObject.NControl.NTransactionSet.Suit suitControl = field.Suit.Control.suit;
            
            // The player's character model is attached to the equipment view's attach point for
            // display.
            field.Suit.Creature = NGameProcess.NField.NFunction.Common.AttachUserOnUI(field.PC.LogicAgent, false, suitControl.AttachPoint, suitControl.AttachBackground.gameObject);

            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight1 = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            // The inventory thumbnail loads asynchronously. The texture is applied in
            // LoadCompleteTexture.
            field.Suit.Control.suit.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(flyweight1.InventoryThumbnailTextureRef.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200);
        }
        
        /// <summary>
        /// This reads Resource from the view instead of from the parameter. It assumes the view
        /// still exists when the callback runs.
        /// </summary>
        private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource) {           
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            
            NGameObject.NControl.NTransactionSet.Suit suitControl = field.Suit.Control.suit;
            suitControl.Texture.SetTexture(suitControl.Texture.Resource.Value, true);
        }
    }
    
    // NTransactionSet > Bag > ShowDisassemble
    public class ShowDisassemble : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        
        public void OnUp() {
            // If the battler is disabled, disassembly is refused with the same notice used for
            // auto-move.
            if(false == Logic.Static.Entity.User.Property.Battler.IsEnable) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.DisassembleNew) {
                return;
            }
            
            // A Basic state means this screen is already the disassembly screen. Pressing again
            // does nothing.
            if(field.Bag.Control.bag.DisassembleButton.Basic.activeSelf) {
                return;
            }
            
            // The standalone bag is closed before loading, because a new bag instance is loaded
            // under the disassembly screen.
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            
            field.DisassembleNew = Loader<NGameObject.NObject.NField.NControl.DisassembleNew>.Load(LoadCompleteDisassemble);
        }
        
        private static void LoadCompleteDisassemble(NGameObject.NObject.NField.NControl.DisassembleNew objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.DisassembleNew);
            
            field.Bag = Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }
        
        /// <summary>
        /// Builds the disassembly screen, which starts with no items selected.
        /// </summary>
        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.Bag);

            GameObject bagResource = objectControl.Resource.Value;
            // The bag is parented under the disassembly screen so the two are shown and removed
            // together.
            bagResource.transform.parent = field.DisassembleNew.Control.transform;
            
            field.DisassembleNew.Control.Enable(true);
            
            field.DisassembleNew.Control.EmptyMessage.SetActive(true);
            // The item count starts at a gray 0, the empty message shows, and the disassemble
            // button stays Basic until items are chosen.
            field.DisassembleNew.Control.ItemCount.SetText(TextColor.Gray + "0", false);
            field.DisassembleNew.Control.DisassembleButton.Basic.SetActive(true);
            field.DisassembleNew.Control.DisassembleButton.Active.SetActive(false);
            field.DisassembleNew.Control.DisassembleButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.DisassembleAll();
            
            field.Bag.Control.bag.CloseButton.Handler = new Close();
            field.Bag.Control.bag.ExpandButton.Handler = new Expand();
            field.Bag.Control.bag.Tab.Link(new SelectBagTab());
            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new BuyMetho();
            field.Bag.Control.bag.CashInfoButton.Handler = new ShowCashInfo();
            field.Bag.Control.bag.SuitButton.Handler = new ShowSuit();
            field.Bag.Control.bag.ItemSellShopButton.Handler = new ShowItemSellShop();
            // On this screen the sell-shop button is turned off. The disassembly button shows
            // Basic to mark the current screen, which is also what the re-press guard in
            // ShowDisassemble checks.
            field.Bag.Control.bag.ItemSellShopButton.SetState(false, true);
            field.Bag.Control.bag.DisassembleButton.Basic.SetActive(true);
            field.Bag.Control.bag.DisassembleButton.Active.SetActive(false);
            field.Bag.Control.Enable(true);
            
            // 확장 버튼에 대한 처리
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);
            
            field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
            field.Bag.Control.bag.SuitButton.Active.SetActive(true);

            // 핫타임 - 초월 분해기
            int targetBaseItemCode = Logic.HotTimeType.Type.Etc_Percent_Discount_Disassemble_Cost;
            // The hot-time tag shows only when this item code has an active hot-time entry.
            if(Logic.Static.HotTime.ValueTree.ContainsKey(targetBaseItemCode)) {
                Logic.HotTime.Stock hotTime = Logic.Static.HotTime.ValueTree[targetBaseItemCode];
                field.DisassembleNew.Control.HotTimeTag.SetActive(true);
            }

            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Disassemble);
        }
    }
    
    // NTransactionSet > Bag > ShowItemSellShop
    public class ShowItemSellShop : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            if(false == Logic.Static.Entity.User.Property.Battler.IsEnable) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if(null != field.Shop) {
                return;
            }

            // A Basic state means the sell-shop button is inactive on the current screen, so the
            // press does nothing.
            if(field.Bag.Control.bag.ItemSellShopButton.Basic.activeSelf ) {
                return;
            }
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();

            // The sell shop opens only after the bag has closed.
            NGameProcess.NField.NFunction.NTransactionSet.NItemSellShop.ItemSellShop.NewOpen();
        }
    }
    
    public class PotentialValuation : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NTransactionSet.Bag control = field.Bag.Control.bag;
            // Only the selection mode changes. Later slot presses are then treated as valuation
            // picks.
            control.SelectMode = NGameObject.NControl.NTransactionSet.Bag.ESelectMode.PotentialValuation;
        }
    }
    
    public class ShowPotentialValuation : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.PotentialValuation) {
                return;
            }

            field.PotentialValuation = Loader<NGameObject.NObject.NField.NControl.PotentialValuation>.Load(LoadCompletePotentialValuation);
        }

        private static void LoadCompletePotentialValuation(NGameObject.NObject.NField.NControl.PotentialValuation objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.PotentialValuation);

            field.Bag = Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }

        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The equipment view, re-valuation and disassembly screens are unloaded first, so the
            // bag has only one host.
            if (null != field.Suit) {
                Loader<NGameObject.NObject.NField.NControl.Suit>.Unload(field.Suit);
                field.Suit = null;
            }
            if (null != field.PotentialRevaluation) {
                Loader<NGameObject.NObject.NField.NControl.PotentialRevaluation>.Unload(field.PotentialRevaluation);
                field.PotentialRevaluation = null;
            }
            if (null != field.Disassemble) {
                Loader<NGameObject.NObject.NField.NControl.Disassemble>.Unload(field.Disassemble);
                field.Disassemble = null;
            }
            Swift.Infra.Trace.Assert(objectControl == field.Bag);

            GameObject bagResource = objectControl.Resource.Value;
            bagResource.transform.parent = field.PotentialValuation.Control.transform;
            
            field.PotentialValuation.Control.Valuation.Btn_Valuation.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.Valuation();
            
            field.Bag.Control.bag.CloseButton.Handler = new Close();
            field.Bag.Control.bag.ExpandButton.Handler = new Expand();
            field.Bag.Control.bag.Tab.Link(new SelectBagTab());
            field.Bag.Control.bag.GoldLeafInfoButton.Handler = new ShowGoldLeafInfo();
            field.Bag.Control.bag.MethoInfoButton.Handler = new ShowMethoInfo();
            field.Bag.Control.bag.BuyMethoButton.Handler = new BuyMetho();
            field.Bag.Control.bag.CashInfoButton.Handler = new ShowCashInfo();
            field.Bag.Control.bag.SuitButton.Handler = new ShowSuit();
            field.Bag.Control.bag.DisassembleButton.Handler = new ShowDisassemble();
            field.Bag.Control.bag.ItemSellShopButton.Handler = new ShowItemSellShop();
            // Here the sell-shop button is off, and both the disassembly and equipment buttons
            // show Basic.
            field.Bag.Control.bag.ItemSellShopButton.SetState(false, true);
            field.Bag.Control.bag.DisassembleButton.Basic.SetActive(true);
            field.Bag.Control.bag.DisassembleButton.Active.SetActive(false);
            
            // The valuation screen is enabled before the bag that sits under it.
            field.PotentialValuation.Control.Enable(true);
            field.Bag.Control.Enable(true);

            // 확장 버튼에 대한 처리
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);
            
            field.Bag.Control.bag.SuitButton.Basic.SetActive(true);
            field.Bag.Control.bag.SuitButton.Active.SetActive(false);

            string name = Logic.Static.Entity.User.Property.Player.CharName;
            if(string.IsNullOrEmpty(name)) {
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                name = flyweight.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
            }
            
            NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.PotentialValuation);
        }
    }
    
    public class Sort : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
        }
    }
}
