/*
 * Drives the item bag while the storage window is open. It fills bag slots with count, icon,
 * grade, storability, new and selection markers, and handles taps according to the storage mode.
 * In Store mode a tap toggles the item in the storage selection list, limited by the remaining
 * storage space. In other modes, apart from Withdraw, which refuses taps, a tap shows the item's
 * details through the shared item popup or the legacy ItemInfoPopup. State is shared through
 * Field, so Field.Storage must be loaded whenever slots are filled or tapped; Close unloads
 * storage and bag and clears their Field references.
 */
using System;
using Logic.NFeature;
using NGameObject;
using NGameObject.NControl;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NStatic.NBag;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl;
using Logic.NTable.NFlyweight;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using NGameProcess.NField.NFunction.NItemPopup;

using Flyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
    /// <summary>
    /// Storage variant of IBag. Like the shop variant, it keeps no fields and reads everything
    /// through Field.
    /// </summary>
    public class StorageBag : IBag
    {
        public Vector2 Position { get { return NGameObject.NControl.NTransactionSet.Bag.DEFAULT_POSITION; } }

		#region IBag

        /// <summary>
        /// Unparents the bag transform, then unloads storage before the bag. Each Field reference
        /// is set to null right after its unload, so later null checks treat storage as closed. The
        /// storage selection list is not touched here.
        /// </summary>
        public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.Bag.Control.transform.parent = null;
            Loader<NGameObject.NObject.NField.NControl.Storage>.Unload(field.Storage);
            field.Storage = null;
            Loader<NGameObject.NObject.NField.NControl.Bag>.Unload(field.Bag);
            field.Bag = null;
        }

        /// <summary>
        /// Renders one real bag item for storage. Count and icon follow the shared rule: a count of
        /// 1 prints nothing, and 12 prints "12". The grade badge shows only for graded equipment,
        /// and the black mark covers items whose flyweight disallows storage. Potential, upgrade,
        /// ability comparison, label and expiry overlays come from Common, in that order.
        /// </summary>
        public void SetSlot(BagSlot slot, Logic.NFeature.Item item)
        {
            // isStorable is never reassigned, so the select mark comparison below reduces to
            // whether the item is in the storage selection list.
            bool isStorable = true;

            Flyweight flyweight = item.Base.Flyweight.pair as Flyweight;

            int count = Logic.NFeature.Item.GetStackCount(item);
            string ItemCount = (count == 1) ? string.Empty : count.ToString();
            slot.ItemCount.SetText(ItemCount);

            slot.ItemIcon.SetSpriteCustomSize(flyweight.IconName);

            // Non-equipment items and ungraded equipment both disable the grade badge, so a reused
            // slot does not keep a previous item's grade.
            if (flyweight.Equip.Null || flyweight.Equip.Grade == null)
            {
                slot.Grade.Disable();
            }
            else
            {
                slot.Grade.Enable();
                ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = flyweight.Equip.Grade;
                slot.Grade.SetSprite(grade.IconName.Value);
            }

            // Locates the item's place in the global bag. The new flag is read from that place's
            // total package, keyed by the slot's item index cast to uint.
            Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(item.Base.Flyweight.Package.Code.Value);
            NGameObject.NObject.NStatic.NBag.Package.Item packageItem = place.TotalPackage.DicItem[(uint)slot.Item.Index];

            slot.NewFlag.SetActive(packageItem.IsNew);
            // The black mark is shown exactly when the flyweight's Storage flag is false. The same
            // flag makes SelectSlot refuse the item in Store mode.
            slot.ImpossibleMarkBlack.SetActive(false == item.Base.Flyweight.Storage);
            slot.ImpossibleMarkRed.SetActive(false);
            // SelectSlot fills Field.Storage.SelectList in Store mode, so a redraw keeps the marks
            // that taps set directly.
            slot.SelectMark.SetActive(isStorable == NGameObject.NObject.Static.Instance.Field.Storage.SelectList.IsContains(item));

            Common.SetPotentialInfo(slot, item);
            Common.SetUpgradeInfo(slot, item);
            Common.SetAbilityCompareInfo(slot, item);
            Common.SetLabelInfo(slot, item);
            Common.SetExpiredInfo(slot, item);
        }

        /// <summary>
        /// Renders a placeholder slot. After clearing the slot, only the count and icon are set and
        /// the red impossible mark is turned on. Unlike the shop variant, no select mark is shown.
        /// </summary>
        public void SetVirtualSlot(BagSlot slot, Logic.NFeature.Item item)
        {
            slot.Clear();
            Flyweight flyweight = item.Base.Flyweight.pair as Flyweight;

            int count = Logic.NFeature.Item.GetStackCount(item);
            string ItemCount = (count == 1) ? string.Empty : count.ToString();
            slot.ItemCount.SetText(ItemCount);
            
            slot.ItemIcon.SetSpriteCustomSize(flyweight.IconName);
            slot.ImpossibleMarkRed.SetActive(true);
        }

        /// <summary>
        /// Runs its checks in a fixed order. Withdraw mode is refused first with a notice, even
        /// when the item is null, and then a null item is ignored. Next, an item whose flyweight
        /// sits in any quick slot is refused in every remaining mode. Store mode then toggles the
        /// selection, and any other mode opens item details.
        /// </summary>
        public void SelectSlot(BagSlot bagSlot, Logic.NFeature.Item item)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.Storage.EStorageMode mode = field.Storage.Mode;
            if (NGameObject.NObject.NField.NControl.Storage.EStorageMode.Withdraw == mode)
            {
                SystemMessage.Notify("Storage_SelectStoreButton");
                return;
            }

            if (null == item)
            {
                return;
            }

            // The quick slot tree maps byte keys to item flyweights. ContainsValue scans every
            // entry, so the match is by flyweight: any item of a type assigned to a quick slot is
            // blocked, not just one particular instance.
            System.Collections.Generic.Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> shortcutItems = Logic.Static.Entity.User.QuickSlot.ItemTree;
            bool isContains = shortcutItems.ContainsValue(item.Base.Flyweight);
            if (isContains)
            {
                SystemMessage.Notify("Storage_CantStoreQuickSlotItem");
                return;
            }

            if (NGameObject.NObject.NField.NControl.Storage.EStorageMode.Store == mode)
            {
                // Non-storable items get a notice and are never added to the selection.
                if (false == item.Base.Flyweight.Storage)
                {
                    SystemMessage.Notify("Storage_ImpossibleItem");
                    return;
                }
                
                // Tapping an item that is already selected deselects it. The slot's select mark is
                // switched directly rather than by re-rendering the slot.
                if (field.Storage.SelectList.IsContains(item))
                {
                    bagSlot.SelectMark.SetActive(false);
                    field.Storage.SelectList.Remove(item);
                }
                else
                {
                    // The free capacity is the remaining storage space minus the entries already
                    // selected, with each selected entry counting as one space whatever its stack
                    // size. With 5 free spaces and 5 selected, the total is 0 and the item is
                    // refused; with 4 selected, it is added.
                    int remainSpace = Storage.GetRemainSpace();
                    int selectedSpace = field.Storage.SelectList.Count;
                    int totalSpace = remainSpace - selectedSpace;
                    if (0 >= totalSpace)
                    {
                        SystemMessage.Notify("Storage_Store_MoreThanRemainSpace");
                        return;
                    }

                    bagSlot.SelectMark.SetActive(true);
                    field.Storage.SelectList.Insert(item);
                }
            }
            else
            {
                // Detail path for modes other than Store and Withdraw. With the branch define flag
                // on, the shared popup opens with the storage base view and the Storage_Bag
                // buttons, and CompareOpenType is explicitly null.
                if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == true)
                {
                    //팝업 오픈
                    OpenPopupData openData = new OpenPopupData();
                    openData.BaseOpenType = new OpenPopupData.OpenType(ContentsType.Storage, ButtonType.Storage_Bag);
                    openData.CompareOpenType = null;
                    openData.ItemFeature = item;
                    openData.ItemFlyweight = item.Base.Flyweight;
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openData);
                }
                else
                {
                    // In the legacy path, box items show storage info directly. Other items load
                    // the legacy popup, but only when none is already loaded.
                    if (false == item.Base.Flyweight.Box.Null)
                    {
                        NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowStorageBagItemInfo(item);
                    }
                    else
                    {
                        if (null != field.ItemInfoPopup)
                        {
                            return;
                        }
                        // FocusItem is set after Load returns, and the completion callback reads
                        // it to show the item, so the callback relies on this assignment having
                        // happened first.
                        field.ItemInfoPopup = Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadCompleteItemInfoPopup);
                        field.ItemInfoPopup.FocusItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Typed completion for the legacy popup. If Field.Storage or its Control is null by now,
        /// it closes all item popups, unloads this popup and clears Field.ItemInfoPopup so that a
        /// later tap can load again. Otherwise it enables the control and wires every popup type
        /// before showing the focused item's storage info.
        /// </summary>
        public void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

            if (null == field.Storage || null == field.Storage.Control)
            {
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
                return;
            }

            field.ItemInfoPopup.Control.Enable(true);
            // Each view gets close, withdraw and store handlers. The equipment and cash equipment
            // views also get close handlers for their single and compared set popups.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.EtcInfoPopup.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();

            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.PetPopupSet.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();

            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.PetEquipPopup.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();

            // The info is shown only after every handler is attached, so each button already has a
            // handler once the popup shows the item.
            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowStorageBagItemInfo(field.ItemInfoPopup.FocusItem);
        }

        /// <summary>
        /// Overload that takes the raw Unity object and load context. After Field finishes the UI
        /// load, it repeats the handler wiring of the typed overload inline instead of calling it,
        /// so a change to one set of handlers has to be mirrored in the other.
        /// </summary>
        public void LoadCompleteItemInfoPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            field.ItemInfoPopup.Control.Enable(true);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();
            field.ItemInfoPopup.Control.EtcInfoPopup.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();

            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.PetPopupSet.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();

            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.WithdrawButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStorage.Withdraw();
            field.ItemInfoPopup.Control.PetEquipPopup.StoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoCommon.Store();

            // Fonts are applied after every handler is attached and before the focused item's
            // storage info is shown.
            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.ItemInfoPopup.Control);

            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowStorageBagItemInfo(field.ItemInfoPopup.FocusItem);
        }

        /// <summary>
        /// Tab changes need no handling in storage mode.
        /// </summary>
        public void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab)
        {
        }
		#endregion
    }
}
