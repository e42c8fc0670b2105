/*
 * Keeps the client UI and character visuals in step with item, currency and deck changes reported
 * through the game transaction event interface. Each handler reads the current values from the
 * shared static user entity (bag, suit, quick slots, account). It then updates only the windows on
 * the shared field object that are loaded, mostly by testing both the window wrapper and its
 * Control for null. The suit handlers compare the set-item vehicle captured before the change with
 * the value read afterwards. That comparison decides whether the set ride slot is enabled and
 * whether a notice is posted. The stack handlers close popups that show the changed item, rewrite
 * potion slot counts and store the new stack total in the global bag or storage cache before
 * refreshing lists.
 */
using System.Collections.Generic;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NSwift
{

    // Game Transaction Event Transation의 구현 

    //GameTransaction class
    internal class GameTransaction : Logic.NEvent.IGameTransaction
    {
        //생성자
        public GameTransaction()
        {
        }

        /// <summary>
        /// All UI work for a bag insertion is handed to the bag item helper; nothing else is
        /// touched here.
        /// </summary>
        public void OnInsertIntoBag(Logic.NFeature.Item item)
        {
            Item.InsertIntoBagUpdateUI(item);
        }//가방에서 아이템을 넣은 경우
        /// <summary>
        /// Counterpart of OnInsertIntoBag: all removal UI work is delegated to the item helper.
        /// </summary>
        public void OnRemoveFromBag(Logic.NFeature.Item item)
        {
            Item.RemoveFromBagUpdateUI(item);
        } // 가방에서 아이템을 제거한 경우  

        /// <summary>
        /// Runs after an item is equipped. slotOffset is not read here. beforSetItemVehicle is the
        /// set-item vehicle as it stood before the equip, and it is compared with the current
        /// Suit.SetItemVehicle at the end to detect a newly completed set.
        /// </summary>
        public void OnInsertIntoSuit(Logic.NFeature.Item item, byte slotOffset, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight beforSetItemVehicle)
        {
            // Only items that carry equip data affect the compared-equip display, so other suit
            // items skip this refresh.
            if (item.Base.Flyweight.Equip.Null == false)
            {
                Suit.UpdateComparedEquip();
            }


            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.Agent player = field.PC;

            // Set effects and the name plate are refreshed for the player before the slot loop, so
            // they still run when the loop returns early for a vehicle.
            Character.UpdateSetItemsEffect(field.PC);

            NameTag.LoadNamePlate(field.PC);

            // SlotTree is keyed by item number, so only the entry whose key equals the equipped
            // item's ItemNo is processed and every other slot is skipped.
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slot in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                if (slot.Key != item.Base.ItemNo) continue;

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = slot.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // The suit window slot is redrawn only when the suit window is loaded.
                if (field.Suit != null)
                {
                    Suit.UpdateSlot(slot.Value);
                }

                // For vehicle items, a vehicle whose Chair flag is false shows its icon as the
                // active ride slot; chair vehicles leave the ride slot alone.
                if (itemFlyweight.Vehicle.Code != null)
                {
                    NGameObject.NControl.MainInterface mainInterface = field.MainInterface.Control;

                    if (itemFlyweight.Vehicle.Code.Chair == false)
                        mainInterface.ControlContainer.RideSlot.ShowActiveSet(itemFlyweight.IconName, true);

                    // When the battler is not enabled, the whole method returns here. The creature
                    // rebuilds, bag refresh, plus icon, equip effects and set-vehicle handling
                    // below are then all skipped for this equip.
                    if (Logic.Static.Entity.User.Property.Battler.IsEnable == false) return;
                }

                // Parts marked invisible change nothing on the character model, so the player
                // creature rebuild is skipped for them.
                if (slot.Value.Item.Base.Flyweight.Equip.Parts.Visible.Value == false)
                    continue;

                NGameProcess.NCreature.Character.UpdateCreatureResource(player.Creature, player.LogicAgent);

            }//foreach

            // The suit window preview creature is rebuilt from the player's logic agent, so it
            // shows the same equipment as the player model.
            if (field.Suit != null)
            {
                NGameProcess.NCreature.Character.UpdateCreatureResource(field.Suit.Creature, player.LogicAgent);
            }


            // The bag list refresh happens only while the bag window is loaded.
            if (field.Bag != null)
            {
                NFunction.NTransactionSet.Bag.RefreshShownList();
            }

            // Both conditions are needed: the item must carry equip data and the suit window must
            // be loaded.
            if (!item.Base.Flyweight.Equip.Null && NGameObject.NObject.Static.Instance.Field.Suit != null)
                Suit.UpdateSlotPlusIcon();


            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemInfo = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // Vehicle items also refresh the potion registration marks and the main interface slot
            // effects.
            if (itemInfo.Vehicle.Null == false)
            {
                Character.RefreshPotionRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }
            if (itemInfo.ChatBalloon.Null == false)
            {
                ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight findChatBalloon = itemInfo.ChatBalloon.Code;
            }

            // Equip effects are reinitialized for the player after all the resource updates above.
            NGameObject.NObject.NField.NAgent.CharacterEffect.InitEquipItem(player, true);

            // SetItemVehicle is read after the equip has been applied, so comparing it with
            // beforSetItemVehicle shows how the set changed.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight afterFlyWeight = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;

            // When there is no set vehicle after the change, the set ride slot is disabled
            // whatever its earlier state.
            if (afterFlyWeight == null)
            {
                field.MainInterface.Control.ControlContainer.SetItemRideSlot.DisableSlot();
            }

            // Only the change from no vehicle to some vehicle enables the slot and posts a notice.
            // For example, before null and after a vehicle enables it and notifies, while one
            // vehicle before and another after leaves the slot untouched and shows no message.
            if (beforSetItemVehicle == null && afterFlyWeight != null)
            {
                field.MainInterface.Control.ControlContainer.SetItemRideSlot.EnableSlot();
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemBi = afterFlyWeight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // The message type comes from the system message table and the text from the
                // language table, both looked up by the same code. The language text is a format
                // string whose {0} receives the vehicle's localized name.
                var messageFw = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("SetItem_Vehicle_Enable");
                var findLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("SetItem_Vehicle_Enable");
                string vehicleName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemBi.Language);
                var printMsg = string.Format(findLanguage.Msg.Value, vehicleName);
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(printMsg, messageFw.MessageType.Flyweight);
            }
        }//수트에서 아이템을 넣은 경우
        /// <summary>
        /// Runs after an item is unequipped. slotOffset, together with the item's parts code,
        /// locates the suit window slot to clear. beforSetItemVehicle is the set vehicle before the
        /// removal.
        /// </summary>
        public void OnRemoveFromSuit(Logic.NFeature.Item item, byte slotOffset, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight beforSetItemVehicle)
        {
            if (item.Base.Flyweight.Equip.Null == false)
            {
                Suit.UpdateComparedEquip();
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;


            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight afterFlyWeight = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;
            // A notice is posted only when the removal breaks the set, meaning there was a vehicle
            // before and there is none after. The name comes from the before value, since the
            // after value is null in this branch.
            if (beforSetItemVehicle != null && afterFlyWeight == null)
            {
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemBi = beforSetItemVehicle.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                var messageFw = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("SetItem_Vehicle_Disable");
                var findLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("SetItem_Vehicle_Disable");
                string vehicleName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemBi.Language);
                var printMsg = string.Format(findLanguage.Msg.Value, vehicleName);
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(printMsg, messageFw.MessageType.Flyweight);
            }

            // The slot is disabled unconditionally and then re-enabled if a set vehicle still
            // exists, so its final state always matches SetItemVehicle after removal.
            field.MainInterface.Control.ControlContainer.SetItemRideSlot.DisableSlot();

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight checkAfter = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;
            if (checkAfter != null)
            {
                field.MainInterface.Control.ControlContainer.SetItemRideSlot.EnableSlot();
            }

            // Set effects and equip effects are refreshed for the player before the suit slot view
            // is cleared.
            Character.UpdateSetItemsEffect(field.PC);
            NGameObject.NObject.NField.NAgent.CharacterEffect.InitEquipItem(field.PC, true);

            string parts = item.Base.Flyweight.Equip.Parts.Code.Value;
            if (field.Suit != null)
            {
                // The slot control is found by parts code and offset and cleared only while the
                // suit window is loaded.
                NGameObject.NControl.NTransactionSet.SuitSlot slotControl = field.Suit.Control.suit.GetEquipGroupSlot(parts, slotOffset);
                slotControl.Clear();
            }

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemInfo = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // When a vehicle is unequipped, the main interface potion slots are searched for the
            // first one whose quick slot entry holds this item's logic flyweight. That slot is
            // cleared on the server, removed locally and the potion slots are redrawn. The loop
            // stops at the first match, so at most one slot is cleared.
            if (itemInfo.Vehicle.Null == false)
            {
                NGameObject.NControl.MainInterface mainInterface = field.MainInterface.Control;
                foreach (KeyValuePair<byte, NGameObject.NControl.NMainInterface.PotionSlot> slotData in mainInterface.ControlContainer.PotionSlotTree)
                {
                    byte slotCode = slotData.Key;
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyWeight;
                    // Slots with no quick slot entry, or holding a different item, are skipped.
                    if (Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(slotCode, out itemFlyWeight) == false) continue;
                    if (itemFlyWeight != itemInfo.Logic) continue;

                    // The server clear request goes out first, then the local quick slot entry is
                    // removed and the potion slot view is refreshed.
                    Logic.NPerform.NGame.NItem.CQ_ClearQuickSlot.Send(slotCode);
                    Logic.Static.Entity.User.QuickSlot.ItemTree.Remove(slotCode);
                    NGameProcess.NField.NFunction.Character.RefreshPotionSlot();
                    break;
                }//foreach

                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }

            //메달은 외형에 붙는 형태라서...
            if (itemInfo.Medal.Null == false)
            {
                NGameProcess.NField.NFunction.NResource.NHud.Resource.Destroy(field.PC, NGameObject.NObject.NField.NameTagCategory.Medal);
            }

            //칭호는 Agent의 TopName에 붙는 형태라서...
            if (itemInfo.Title.Null == false)
            {
                NGameProcess.NField.NFunction.NResource.NHud.Resource.Destroy(field.PC, NGameObject.NObject.NField.NameTagCategory.Title);
            }

            // Removing a name plate item reloads the player's name plate.
            if (itemInfo.NamePlate.Null == false)
            {
                ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight nameTagData = itemInfo.NamePlate.NameTag;
                NameTag.LoadNamePlate(field.PC);
            }

            if (itemInfo.ChatBalloon.Null == false)
            {
                ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight findChatBalloon = itemInfo.ChatBalloon.Code;
            }

            // Invisible parts do not change the model, so the method ends here without rebuilding
            // creatures or refreshing the bag.
            if (item.Base.Flyweight.Equip.Parts.Visible.Value == false)
                return;

            NGameObject.NObject.NField.Agent player = field.PC;

            // The player model is rebuilt first, then the suit window preview if it is loaded,
            // both from the player's logic agent.
            NGameProcess.NCreature.Character.UpdateCreatureResource(player.Creature, player.LogicAgent);

            if (field.Suit != null)
            {
                NGameProcess.NCreature.Character.UpdateCreatureResource(field.Suit.Creature, player.LogicAgent);
            }
            if (field.Bag != null)
            {
                // The bag list is refreshed only when the removed item's package code equals the
                // tab currently selected in the bag window; otherwise the method returns with the
                // list as it was.
                if (item.Base.Flyweight.Package.Code.Value != NGameObject.NObject.Static.Instance.Field.Bag.SelectedBagTabCode)
                    return;
                NFunction.NTransactionSet.Bag.RefreshShownList();
            }
        }//수트에서 아이템을 제거한 경우

        /// <summary>
        /// Called when a stack grows by addCount. The counts shown come from the bag sort data and
        /// Item.GetStackCount rather than from totalStackCount. Nothing happens when no field
        /// exists.
        /// </summary>
        public void OnStackItem(Logic.NFeature.Item item, int addCount, int totalStackCount)
        {
            if (NGameObject.NObject.Static.Instance.Field == null)
                return;

            // An info popup focused on this exact item instance is unloaded and its reference
            // cleared, so it never keeps showing the old count; popups for other items stay open.
            if (NGameObject.NObject.Static.Instance.Field.ItemInfoPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control)
            {
                Logic.NFeature.Item itemFeature = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
                if (itemFeature == item)
                {
                    NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                    field.ItemInfoPopup.FocusItem = null;
                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                    field.ItemInfoPopup = null;
                }
            }
            // When the item popup's data refers to this item, all item popups are closed.
            if (NGameObject.NObject.Static.Instance.Field.ItemPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemPopup.Control)
            {
                Logic.NFeature.Item itemFeature = NGameObject.NObject.Static.Instance.Field.ItemPopup.PopupData.BaseInfo.ItemFeature;
                if (itemFeature == item)
                {
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                }
            }

            // Potion items also refresh the pet potion state.
            if (item.Base.Flyweight.Potion.Null == false)
            {
                Pet.UpdatePotion();
            }

            NGameObject.NObject.Field field2 = NGameObject.NObject.Static.Instance.Field;

            // Items that can sit in a quick slot need their counts rewritten on the potion slots.
            // Pass 0 walks PotionSlotTree and pass 1 walks PotionSlotViewTree, with the same
            // filter applied to both.
            if (item.Base.Flyweight.QuickSlotPlace != Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None)
            {
                Dictionary<byte, NGameObject.NControl.NMainInterface.PotionSlot> potionSlotTree = field2.MainInterface.Control.ControlContainer.PotionSlotTree;

                for (int i = 0; i < 2; i++)
                {
                    if (i == 1) potionSlotTree = field2.MainInterface.Control.ControlContainer.PotionSlotViewTree;

                    foreach (var slotData in potionSlotTree)
                    {
                        byte index = slotData.Key;
                        NGameObject.NControl.NMainInterface.PotionSlot slotControl = slotData.Value;

                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight findFlyweight;
                        // A slot matches when its quick slot entry exists and holds exactly this
                        // item's flyweight. The count shown is the StackCount of the bag sort
                        // entry for that flyweight; a flyweight missing from SortTree leaves the
                        // slot text unchanged.
                        bool result = Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(index, out findFlyweight);
                        if (result == false)
                            continue;
                        if (findFlyweight != item.Base.Flyweight)
                            continue;

                        Logic.NFeature.NProperty.Bag.Sort findSort;
                        result = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item.Base.Flyweight, out findSort);
                        if (result == false)
                            continue;

                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemInfo = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        slotControl.Count.SetText(findSort.StackCount.ToString(), false);
                    }
                }
            }

            // The cached bag view is located by place, then by package code, then by the item's
            // position. If the item number is not found in the package, the handler returns before
            // updating the count or refreshing the bag list.
            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(item.Base.Flyweight.Package.Code.Value);

            uint position;
            if (package.SearchPosition(item.Base.ItemNo, out position) == false)
                return;

            int totalStack = Logic.NFeature.Item.GetStackCount(item);

            // The cached entry at that position receives the new total, so the bag list shows it
            // on the refresh below.
            NGameObject.NObject.NStatic.NBag.Package.Item findItem = package.DicItem[position];
            if (findItem != null)
            {
                findItem.StackCount = totalStack;
            }

            // The list is refreshed only when both the bag window and its control are loaded.
            if (NGameObject.NObject.Static.Instance.Field.Bag != null && null != NGameObject.NObject.Static.Instance.Field.Bag.Control)
            {
                NFunction.NTransactionSet.Bag.RefreshShownList();
            }
        }
        /// <summary>
        /// Runs the same steps as OnStackItem for a stack that shrank by decCount. The one
        /// difference is that the focused info popup's control is disabled before the popup is
        /// unloaded.
        /// </summary>
        public void OnUnstackItem(Logic.NFeature.Item item, int decCount, int totalStackCount)
        {
            if (NGameObject.NObject.Static.Instance.Field == null)
                return;

            if (NGameObject.NObject.Static.Instance.Field.ItemInfoPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control)
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                if (item == field.ItemInfoPopup.FocusItem)
                {
                    NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
                    field.ItemInfoPopup.FocusItem = null;
                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                    field.ItemInfoPopup = null;
                }
            }
            if (NGameObject.NObject.Static.Instance.Field.ItemPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemPopup.Control)
            {
                Logic.NFeature.Item itemFeature = NGameObject.NObject.Static.Instance.Field.ItemPopup.PopupData.BaseInfo.ItemFeature;
                if (itemFeature == item)
                {
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                }
            }


            if (item.Base.Flyweight.Potion.Null == false)
            {
                Pet.UpdatePotion();
            }

            NGameObject.NObject.Field field2 = NGameObject.NObject.Static.Instance.Field;

            if (item.Base.Flyweight.QuickSlotPlace != Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None)
            {
                Dictionary<byte, NGameObject.NControl.NMainInterface.PotionSlot> potionSlotTree = field2.MainInterface.Control.ControlContainer.PotionSlotTree;

                for (int i = 0; i < 2; i++)
                {
                    if (i == 1) potionSlotTree = field2.MainInterface.Control.ControlContainer.PotionSlotViewTree;

                    foreach (var slotData in potionSlotTree)
                    {
                        byte index = slotData.Key;
                        NGameObject.NControl.NMainInterface.PotionSlot slotControl = slotData.Value;

                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight findFlyweight;
                        bool result = Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(index, out findFlyweight);
                        if (result == false)
                            continue;
                        if (findFlyweight != item.Base.Flyweight)
                            continue;

                        Logic.NFeature.NProperty.Bag.Sort findSort;
                        result = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item.Base.Flyweight, out findSort);
                        if (result == false)
                            continue;

                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemInfo = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        slotControl.Count.SetText(findSort.StackCount.ToString(), false);
                    }
                }
            }


            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(item.Base.Flyweight.Package.Code.Value);

            uint position;
            if (package.SearchPosition(item.Base.ItemNo, out position) == false)
                return;

            int totalStack = Logic.NFeature.Item.GetStackCount(item);
            NGameObject.NObject.NStatic.NBag.Package.Item findItem = package.DicItem[position];

            if (findItem != null)
            {
                findItem.StackCount = totalStack;
            }

            if (NGameObject.NObject.Static.Instance.Field.Bag != null && null != NGameObject.NObject.Static.Instance.Field.Bag.Control)
            {
                NFunction.NTransactionSet.Bag.RefreshShownList();
            }
        }

        /// <summary>
        /// Handles a storage stack that grows. Unlike the bag handler, the info popup is closed
        /// whichever item it shows, and any box info popup is unloaded as well.
        /// </summary>
        public void OnStackStorageItem(Logic.NFeature.Item item, int addCount)
        {
            if (NGameObject.NObject.Static.Instance.Field.ItemInfoPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control)
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
                field.ItemInfoPopup.FocusItem = null;
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
            }
            if (NGameObject.NObject.Static.Instance.Field.ItemPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemPopup.Control)
            {
                Logic.NFeature.Item itemFeature = NGameObject.NObject.Static.Instance.Field.ItemPopup.PopupData.BaseInfo.ItemFeature;
                if (itemFeature == item)
                {
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                }
            }
            // Any open box info popup is unloaded and its field reference cleared.
            if (NGameObject.NObject.Static.Instance.Field.BoxInfoPopup != null)
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BoxInfoPopup>.Unload(field.BoxInfoPopup);
                field.BoxInfoPopup = null;
            }

            // The item's position in the global storage cache is also used as the index into the
            // storage window's list. When the item number is not found, the handler ends.
            NGameObject.NObject.NStatic.Storage boardStorage = NGameObject.NObject.Static.Instance.Global.Storage;
            uint position;
            if (boardStorage.SearchPosition(item.Base.ItemNo, out position) == false)
                return;

            int totalStack = Logic.NFeature.Item.GetStackCount(item);

            if (NGameObject.NObject.Static.Instance.Field.Storage != null)
            {
                // position is cast to int to index the list. If no list item exists at that index,
                // nothing is written.
                NGameObject.NControl.NTransactionSet.StorageSlot findControl = NGameObject.NObject.Static.Instance.Field.Storage.Control.storage.GetListItem((int)position);
                if (null == findControl)
                    return;

                findControl.ItemCount.SetText(totalStack.ToString(), false);
            }
        }
        /// <summary>
        /// Counterpart of OnStackStorageItem for a storage stack that shrank by decCount. It uses
        /// the same popup closing, position lookup and count update.
        /// </summary>
        public void OnUnstackStorageItem(Logic.NFeature.Item item, int decCount)
        {
            if (NGameObject.NObject.Static.Instance.Field.ItemInfoPopup != null)
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
                field.ItemInfoPopup.FocusItem = null;
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
            }
            if (NGameObject.NObject.Static.Instance.Field.ItemPopup != null && null != NGameObject.NObject.Static.Instance.Field.ItemPopup.Control)
            {
                Logic.NFeature.Item itemFeature = NGameObject.NObject.Static.Instance.Field.ItemPopup.PopupData.BaseInfo.ItemFeature;
                if (itemFeature == item)
                {
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                }
            }
            if (NGameObject.NObject.Static.Instance.Field.BoxInfoPopup != null)
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BoxInfoPopup>.Unload(field.BoxInfoPopup);
                field.BoxInfoPopup = null;
            }

            NGameObject.NObject.NStatic.Storage boardStorage = NGameObject.NObject.Static.Instance.Global.Storage;
            uint position;
            if (boardStorage.SearchPosition(item.Base.ItemNo, out position) == false)
                return;

            int totalStack = Logic.NFeature.Item.GetStackCount(item);

            if (NGameObject.NObject.Static.Instance.Field.Storage != null)
            {
                NGameObject.NControl.NTransactionSet.StorageSlot findControl = NGameObject.NObject.Static.Instance.Field.Storage.Control.storage.GetListItem((int)position);
                if (null == findControl)
                    return;

                findControl.ItemCount.SetText(totalStack.ToString(), false);
            }
        }

        /// <summary>
        /// Pushes the current bag money to every loaded panel that shows it, and does nothing when
        /// no field exists. Each panel is updated only when both its wrapper and its Control are
        /// present.
        /// </summary>
        public void OnSetMoney()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field != null)
            {
                if (field.MainInterface != null && null != field.MainInterface.Control)
                    field.MainInterface.Control.StatusContainer.MethoValue.SetAnimText((ulong)Logic.Static.Entity.User.Bag.Money, 1.0f, UIBase.NComponent.EAnimType.Money);

                if (field.Bag != null && null != field.Bag.Control)
                    field.Bag.Control.bag.GoldValue.SetAnimText((ulong)Logic.Static.Entity.User.Bag.Money, 1.0f, UIBase.NComponent.EAnimType.Money);

                // The storage board is redrawn only when the storage view's game object is active
                // in the hierarchy, so a hidden storage window is not updated.
                if (field.Storage != null && null != field.Storage.Control && field.Storage.Control.storage.gameObject.activeInHierarchy)
                    Storage.UpdateBoard(true);

                if (field.FeverBuff != null && null != field.FeverBuff.Control)
                    field.FeverBuff.Control.MethoValue.SetAnimText((ulong)Logic.Static.Entity.User.Bag.Money, 1.0f, UIBase.NComponent.EAnimType.Money);

                if (field.Auction != null && null != field.Auction.Control)
                    field.Auction.Control.Money.SetAnimText((ulong)Logic.Static.Entity.User.Bag.Money, 1.0f, UIBase.NComponent.EAnimType.Money);
            }
        }

        /// <summary>
        /// Gold leaf is shown only in the bag window, so only that text is animated.
        /// </summary>
        public void OnSetGoldLeaf()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.Bag != null && null != field.Bag.Control)
                field.Bag.Control.bag.TextGoldLeaf.SetAnimText((ulong)Logic.Static.Entity.User.Bag.GoldLeaf, 1.0f, UIBase.NComponent.EAnimType.Money);
        }

        /// <summary>
        /// Pushes account cash to every panel that shows it. The main interface status text is
        /// written without a check, so this handler expects Field and its MainInterface Control to
        /// be loaded.
        /// </summary>
        public void OnSetCash()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.MainInterface.Control.StatusContainer.CashValue.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);

            if (field.Bag != null && null != field.Bag.Control)
                field.Bag.Control.bag.CrystalValue.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);

            if (field.FeverBuff != null && null != field.FeverBuff.Control)
                field.FeverBuff.Control.CrystalValue.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);

            if (field.Auction != null && null != field.Auction.Control)
                field.Auction.Control.Crystal.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);


            if (field.CristalShop != null && null != field.CristalShop.Control)
            {
                field.CristalShop.Control.Cart.TextMyCash.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);

                // While the buy popup is open, its payment, cash and remaining texts are rebuilt
                // from the new cash value.
                if (field.CristalShop.Control.PopupItemSelectBuy.gameObject.activeInHierarchy == true)
                {
                    NGameObject.NControl.CristalShop cashShopControl = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
                    NGameObject.NControl.NCristalShop.NPopup.ItemSelectBuy ShopPopup = cashShopControl.PopupItemSelectBuy;

                    ShopPopup.TextPaymentCash.SetText(ShopPopup.PaymentCash, false);
                    ShopPopup.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);

                    // Remaining cash is the current cash minus the payment. For example, 500 cash
                    // and a 300 payment leave 200; a payment larger than the cash yields a
                    // negative value, which is passed on as is.
                    long remainCash = Logic.Static.Entity.Account.Cash - ShopPopup.PaymentCash;
                    ShopPopup.SetRemainCash(remainCash);

                    // A payment of zero or less shows the disabled buy object in place of the buy
                    // button, and any positive payment shows the active button. Whether the cash
                    // is enough plays no part in this choice.
                    if (ShopPopup.PaymentCash <= 0)
                    {
                        ShopPopup.BtnBuy.gameObject.SetActive(false);
                        ShopPopup.BtnBuyDisableObject.gameObject.SetActive(true);
                    }
                    else
                    {
                        ShopPopup.BtnBuy.gameObject.SetActive(true);
                        ShopPopup.BtnBuyDisableObject.gameObject.SetActive(false);
                    }
                }
            }



            // In the mini dungeon info popup, the cash text and cash buff list are refreshed and
            // then the confirm popup's cost text is rebuilt.
            if (field.NewMiniDungeonPopup != null && null != field.NewMiniDungeonPopup.Control)
            {
                field.NewMiniDungeonPopup.Control.InfoPopup.Info.TextCash2.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);
                NFunction.NMiniDungeon.MiniDungeon.RefreshCashBuffList();

                NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuyConfirmPopup confirmPopup = field.NewMiniDungeonPopup.Control.InfoPopup.BuyConfirmPopup;
                // {0:n0} formats the cost with group separators and no decimals, such as 12345 as
                // 12,345 in an English culture. The color prefix switches only when the cost
                // exceeds current cash: a cost of 300 with 200 cash uses the second prefix, while
                // 200 with 200 keeps the first.
                string textCost = string.Format("[F37200]{0:n0}", confirmPopup.TotalCost);
                if (confirmPopup.TotalCost > Logic.Static.Entity.Account.Cash)
                {
                    textCost = string.Format("[FF0000]{0:n0}", confirmPopup.TotalCost);
                }
                confirmPopup.TextCashCost.SetText(textCost, false);
            }
            // In the in-game buff purchase popup, the cash text and its cash buff list are
            // refreshed.
            if (field.MiniDungeonInGameBuyBuffPopup != null)
            {
                field.MiniDungeonInGameBuyBuffPopup.Control.TextCash2.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);
                NFunction.NMiniDungeon.MiniDungeon.RefreshCashMiniDungeonInGameBuyBuffPopupBuffList();
            }

            // Any open not-enough-cash popup is closed once the cash changes.
            if (field.CristalNotEnoughPopup != null && null != field.CristalNotEnoughPopup.Control)
            {
                NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Close();
            }

            if (field.Gacha != null && null != field.Gacha.Control)
                field.Gacha.Control.Cristal02.SetAnimText((ulong)Logic.Static.Entity.Account.Cash, 1.0f, UIBase.NComponent.EAnimType.Money);
        }

        /// <summary>
        /// Storage insertion is handled entirely by the Storage helper, as is removal below.
        /// </summary>
        public void OnInsertIntoStorage(Logic.NFeature.Item item)
        {
            Storage.Put(item);
        }

        public void OnRemoveFromStorage(Logic.NFeature.Item item)
        {
            Storage.Pop(item);
        }

        /// <summary>
        /// After the storage money changes, a loaded storage popup is disabled, its money
        /// transaction panel hidden and its cached money input cleared. The board is then redrawn,
        /// and the popup is unloaded and its reference cleared.
        /// </summary>
        public void OnSetStorageMoney()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.StoragePopup != null && null != field.StoragePopup.Control)
            {
                field.StoragePopup.Control.Disable();
                field.StoragePopup.Control.MoneyTransaction.gameObject.SetActive(false);
                field.StoragePopup.CacheMoney.Clear();
            }

            // The board is redrawn even when no storage popup was loaded.
            Storage.UpdateBoard(true);
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Unload(field.StoragePopup);
            field.StoragePopup = null;

        }

        /// <summary>
        /// offset serves both as the pet deck tab index, cast to ETab, and as the slot group passed
        /// to the reset helpers.
        /// </summary>
        public void OnInsertIntoPetDeck(Logic.NFeature.Item item, byte offset)
        {
            if (NGameObject.NObject.Static.Instance.Field.Suit != null)
            {
                NGameObject.NControl.NTransactionSet.Pet pet = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
                NGameObject.NControl.NTransactionSet.Pet.ETab selectedTab = (NGameObject.NControl.NTransactionSet.Pet.ETab)offset;
                // When the suit window shows another tab, the tab control is switched and
                // SelectedTab is stored before the deck slot reset. This keeps SelectedTab in step
                // with the visible tab.
                if (pet.SelectedTab != selectedTab)
                {
                    pet.SlotTab.Change((int)selectedTab);
                    pet.SelectedTab = selectedTab;
                }
                Pet.ResetPetDeckSlot(offset);
            }

            // Pet quick slots are reset whether or not the suit window is loaded.
            Pet.ResetPetQuickSlot(offset);

            // Insertion also refreshes the pet quick slot registration marks and the slot effects;
            // removal does not.
            Pet.RefreshPetQuickSlotRegistMark();
            NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
        }
        /// <summary>
        /// Applies the same tab switching and slot resets as OnInsertIntoPetDeck, without the mark
        /// and effect refresh.
        /// </summary>
        public void OnRemoveFromPetDeck(Logic.NFeature.Item item, byte offset)
        {
            if (NGameObject.NObject.Static.Instance.Field.Suit != null)
            {
                NGameObject.NControl.NTransactionSet.Pet pet = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
                NGameObject.NControl.NTransactionSet.Pet.ETab selectedTab = (NGameObject.NControl.NTransactionSet.Pet.ETab)offset;
                if (pet.SelectedTab != selectedTab)
                {
                    pet.SlotTab.Change((int)selectedTab);
                    pet.SelectedTab = selectedTab;
                }
                Pet.ResetPetDeckSlot(offset);
            }

            Pet.ResetPetQuickSlot(offset);
        }

        public void OnInsertMail(long mailNo, long itemIndex, int itemCount, long money, int experience, int titleIndex, int messageIndex)
        {

        }

        public void OnRemoveMail(long mailNo)
        {

        }


        /// <summary>
        /// page and offset are not read; the whole jewel deck page is reset, the same as on
        /// removal.
        /// </summary>
        public void OnInsertIntoJewelDeck(Logic.NFeature.Item item, byte page, byte offset)
        {
            Jewel.ResetJewelDeckPage();
        }

        public void OnRemoveFromJewelDeck()
        {
            Jewel.ResetJewelDeckPage();
        }

        /// <summary>
        /// Updates only the Mureung coin text in the bag. It returns when the bag is not loaded or
        /// the user has no stock of that coin type.
        /// </summary>
        public void OnSetCharacterCoin()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.Bag == null)
            {
                return;
            }

            Logic.NFeature.NProperty.CharacterCoin.Stock stock = Logic.Static.Entity.User.CharacterCoin.Search(Logic.NFeature.NProperty.CharacterCoin.EType.Mureung);
            if (stock == null)
                return;

            field.Bag.Control.bag.TextMureung.SetAnimText((ulong)stock.value, 1.0f, UIBase.NComponent.EAnimType.Money);
        }

    }

}
