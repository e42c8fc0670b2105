/*
 * Pages the item popup to the next item in a cyclic order when the button is released. OffsetTree
 * gives the current item's position by item number and ItemTree gives the item at a position. The
 * handler rebuilds whichever side of the popup (base or compare) this button belongs to for the
 * new item, re-runs InfoSetting, compares the two sides against each other and refreshes the
 * popup. All inner popups are then closed. The set-item inner popup is reopened for the new item
 * only if it was open before and the item has exactly one set whose combination elements all carry
 * a set option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swift;
using UIBase;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NBag;
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NHandler.NControl.NItemPopup;
using NGameProcess.NField.NFunction.NResource.NUI;
using BinaryCombinationElement = Logic.NTable.NFlyweight.NItem.SetItems.BinaryCombinationElement;
using static NGameObject.NControl.NItemPopup.Types;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info {
    /// <summary>
    /// Holds the Info of the side it was created for. It reads and writes the shared popup data on
    /// the field's ItemPopup, not its own copy.
    /// </summary>
    public class BtnRight : NBase.NObject.IHandler {
        NGameObject.NControl.NItemPopup.NData.Info info;
        /// <summary>
        /// Maps item number to position. For wrapping to work, positions are expected to run from 0
        /// to Count - 1.
        /// </summary>
        Dictionary<ulong, byte> OffsetTree;
        /// <summary>
        /// Maps position back to item. It is read with the wrapped offset, so it should hold the
        /// same positions as OffsetTree.
        /// </summary>
        Dictionary<byte, Logic.NFeature.Item> ItemTree;
        public BtnRight(NGameObject.NControl.NItemPopup.NData.Info info, Dictionary<ulong, byte> offsetTree, Dictionary<byte, Logic.NFeature.Item> itemTree) {
            this.info = info;
            this.OffsetTree = offsetTree;
            this.ItemTree = itemTree;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var oldTarget = this.info.ItemFeature;

            byte currentOffset;
            // If the shown item has no position, the press does nothing.
            if (false == this.OffsetTree.TryGetValue(oldTarget.Base.ItemNo, out currentOffset)) {
                return;
            }

            // Wraps to the first item after the last. With 3 entries at offsets 0 to 2, offset 2
            // becomes 3, which is not less than Count, so it becomes 0. The bound is
            // OffsetTree.Count, not ItemTree.Count.
            currentOffset = (byte)(currentOffset + 1);
            if (currentOffset >= this.OffsetTree.Count) {
                currentOffset = 0;
            }

            Logic.NFeature.Item newTarget = null;
            // If no item sits at the new position, nothing is changed.
            if (false == this.ItemTree.TryGetValue(currentOffset, out newTarget)) {
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            var popup = field.ItemPopup;

            Info changedInfo = null;

            // At most one of the two branches runs. If the InfoType is neither Base nor Compare,
            // changedInfo stays null and the method returns below.
            if (this.info.InfoType == InfoType.Base) {
                // Carries over the info, contents and button types and the contents data of the
                // current base info. Only the item and its flyweight change.
                changedInfo = new Info(popup.PopupData.BaseInfo.InfoType, popup.PopupData.BaseInfo.ContentsType,
                                       popup.PopupData.BaseInfo.ButtonType, popup.PopupData.BaseInfo.ContentsData,
                                       newTarget, itemFlyweight: newTarget.Base.Flyweight);
                popup.PopupData.BaseInfo = changedInfo;

                NGameProcess.NField.NFunction.NItemPopup.NDataConverting.InfoSetting.Execute(popup.PopupData.BaseInfo);
            }

            // Same rebuild as above, for the compare side of the popup.
            if (this.info.InfoType == InfoType.Compare) {
                changedInfo = new Info(popup.PopupData.CompareInfo.InfoType, popup.PopupData.CompareInfo.ContentsType,
                                       popup.PopupData.CompareInfo.ButtonType, popup.PopupData.CompareInfo.ContentsData,
                                       newTarget, itemFlyweight: newTarget.Base.Flyweight);
                popup.PopupData.CompareInfo = changedInfo;

                NGameProcess.NField.NFunction.NItemPopup.NDataConverting.InfoSetting.Execute(popup.PopupData.CompareInfo);
            }


            if (changedInfo == null) {
                return;
            }

            // Compares in both directions, because each side's comparison depends on the item now
            // shown on the other side.
            if (popup.PopupData.CompareInfo != null) {
                popup.PopupData.BaseInfo.Compare(popup.PopupData.CompareInfo);
                popup.PopupData.CompareInfo.Compare(popup.PopupData.BaseInfo);
            }

            NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Refresh(popup);

            // Stays null unless the set-item inner popup has a live control. The reopen step below
            // then runs only when that popup was already showing.
            var innerPopupInfo = (Info)null;
            var setItemPopup = field.ItemPopupSetItemPopup;
            if (setItemPopup != null && setItemPopup.Control != null) {
                innerPopupInfo = popup.PopupData.BaseInfo;
                if (this.info.InfoType == InfoType.Compare) {
                    innerPopupInfo = popup.PopupData.CompareInfo;
                }
            }

            // Runs on every successful page, so any open inner popup is closed even when the
            // set-item popup is not reopened.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.CloseAll();


            if (innerPopupInfo == null) {
                return;
            }

            var flyweights = innerPopupInfo.ItemFlyweight.Equip.SetItemsList;

            // Reopens only for items that belong to exactly one set. Zero sets or several sets
            // leave it closed.
            if (flyweights.Count != 1) {
                return;
            }

            var flyweight = flyweights[0];
            if (flyweight.Combination.Count == 0) {
                return;
            }

            // One combination element without a set option is enough to keep the set-item popup
            // closed.
            foreach (BinaryCombinationElement element in flyweight.Combination) {
                if (element.SetOption == null) {
                    return;
                }
            }

            if (innerPopupInfo.InfoType == InfoType.Base) {
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(InnerPopupType.ItemPopupSetItemPopup, popup.PopupData.BaseInfo);
            } else if (innerPopupInfo.InfoType == InfoType.Compare) {
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(InnerPopupType.ItemPopupSetItemPopup, popup.PopupData.CompareInfo);
            }
        }
    }
}
