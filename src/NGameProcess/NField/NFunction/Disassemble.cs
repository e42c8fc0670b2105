/*
 * Runs the item-disassembly flow on the field screen. It reads the items queued in the shared
 * field state's DisassembleNew list, checks them for unique-grade equipment, and sends their item
 * numbers in a QA_Disassemble request. It also opens and closes the confirm, warning, result and
 * fail popups. Each popup lives in a slot on the shared field state: an Open method starts a Load
 * and stores the returned object in the slot, and the matching LoadComplete callback wires the
 * button handlers and fills the content. Each callback asserts that the slot already holds the
 * loaded object, so it relies on Load having returned first. Close methods unload the popup and
 * null the slot, which lets the next Open load it again.
 */
using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature;
using Logic.NPerform.NGame.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using Swift.Infra;
using NGameObject.NControl.NDisassembleNew;
using UIBase.NObject.NList;
using UIBase.NComponent.NList;
using NGameObject.NControl.NDisassemble;


namespace NGameProcess.NField.NFunction
{
    public class Disassemble
    {
        /// <summary>
        /// Returns true as soon as any queued item's equipment grade is Unique, and false when none
        /// is or the list is empty. Each item's flyweight pair is read as an item BinaryFlyweight
        /// to reach its Equip grade.
        /// </summary>
        public static bool CheckUnique()
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;

            foreach (var lListItem in dVariables.DisassembleNew.Control.List.ListItem)
            {
                var dListItem = (NGameObject.NControl.NDisassembleNew.ListItem)lListItem.Item;
                var dItem = dListItem.LogicItem;

                var dEquipFeature = dItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if (dEquipFeature.Equip.Grade.type == ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight.Type.Unique)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gathers the item number of every queued item, in list order, into one request. An empty
        /// queue still sends an empty list.
        /// </summary>
        public static void Send()
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;

            List<ulong> dItemNoList = new List<ulong>();
            // 요청정보 생성
            foreach (var lListItem in dVariables.DisassembleNew.Control.List.ListItem)
            {
                var dListItem = (NGameObject.NControl.NDisassembleNew.ListItem)lListItem.Item;
                var dItem = dListItem.LogicItem;

                dItemNoList.Add(dItem.Base.ItemNo);
            }

            // 패킷 보냄
            QA_Disassemble.Send(dItemNoList);
        }

        public static void OpenConfirmPopup()
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            // The slot is filled as soon as Load returns, so this check blocks a second load even
            // while the first popup is still loading.
            if (dVariables.DisassembleNewConfirmPopup != null)
            {
                return;
            }

            dVariables.DisassembleNewConfirmPopup = Loader<DisassembleNewConfirmPopup>.Load(LoadCompleteConfirmPopup);
        }

        /// <summary>
        /// Builds the predicted yield. For each queued item, the upper bounds of its disassembly
        /// results are summed per result item index, and its goldleaf maximum is summed under key
        /// 0, while Min stays 0. For example, two items that each yield up to 3 of index 12 and up
        /// to 100 goldleaf give {12: 0..6, 0: 0..200}. Each entry with a positive Max becomes one
        /// list row.
        /// </summary>
        private static void LoadCompleteConfirmPopup(DisassembleNewConfirmPopup objectControl)
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == dVariables.DisassembleNewConfirmPopup);

            // Confirm Button
            dVariables.DisassembleNewConfirmPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.NConfirm.Confirm();
            dVariables.DisassembleNewConfirmPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.NConfirm.Cancel();
            // The close button shares the Cancel handler, so closing and cancelling act the same.
            dVariables.DisassembleNewConfirmPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.NConfirm.Cancel();

            // 초기화
            dVariables.DisassembleNewConfirmPopup.Control.Enable(true);

            Dictionary<ushort, DisassembleNewConfirmPopup.DiassembleInfo> dTree = dVariables.DisassembleNewConfirmPopup.InfoTree;
            // Max values below are accumulated with +=, so the tree must start empty, or old
            // totals would be added in.
            dTree.Clear();

            // 계산
            foreach (var lListItem in dVariables.DisassembleNew.Control.List.ListItem)
            {
                var dListItem = (NGameObject.NControl.NDisassembleNew.ListItem)lListItem.Item;
                var dItem = dListItem.LogicItem;

                foreach (var lResult in dItem.Base.Flyweight.Disassemble.Code.Result)
                {
                    DisassembleNewConfirmPopup.DiassembleInfo dInfo;
                    // The first time an index is seen, its entry is created with the flyweight
                    // reference and the icon from that item's flyweight. Later items only add to
                    // its Max.
                    if (dTree.ContainsKey(lResult.CodeRef.Index))
                    {
                        dInfo = dTree[lResult.CodeRef.Index];
                    }
                    else
                    {
                        dInfo = new DisassembleNewConfirmPopup.DiassembleInfo();
                        dInfo.LogicItemFlyweight = lResult.CodeRef;

                        var dFlyweight = lResult.CodeRef.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                        dInfo.IconName = dFlyweight.IconName;

                        dTree.Add(lResult.CodeRef.Index, dInfo);
                    }

                    dInfo.Min = 0;
                    dInfo.Max += lResult.Max.Value;
                }

                DisassembleNewConfirmPopup.DiassembleInfo dGoldleafInfo;
                // Key 0 is used for goldleaf. It is created for every item, even when that item's
                // GoldleafMax is 0; such zero entries are dropped at display time.
                if (dTree.ContainsKey(0))
                {
                    dGoldleafInfo = dTree[0];
                }
                else
                {
                    dGoldleafInfo = new DisassembleNewConfirmPopup.DiassembleInfo();
                    dGoldleafInfo.IconName = "goldleaf_icon";
                    dTree.Add(0, dGoldleafInfo);
                }

                dGoldleafInfo.Min = 0;
                dGoldleafInfo.Max += dItem.Base.Flyweight.Disassemble.Code.GoldleafMax.Value;
            }

            // 보여주기
            foreach (var lKeyPair in dTree)
            {
                var dInfo = lKeyPair.Value;
                // Hides entries whose summed Max is zero or less, for example goldleaf when no
                // queued item yields any.
                if (dInfo.Max <= 0)
                {
                    continue;
                }

                var dListItem = dVariables.DisassembleNewConfirmPopup.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
                var dConfirmPopupListItem = (ConfirmPopupListItem)dListItem;
                dConfirmPopupListItem.Icon.SetSprite(dInfo.IconName, false);

                // Desc 설정
                var dDescMessage = Language.Static.Instance.GetMessage("Disassemble_ConfirmPopup_ListItem_Desc");
                // The localized text receives the minimum as {0} and the maximum as {1}.
                dDescMessage = String.Format(dDescMessage, dInfo.Min, dInfo.Max);
                dConfirmPopupListItem.Desc.SetText(dDescMessage, false);
            }
        }

        public static void CloseConfirmPopup()
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            // The slot is nulled after unloading so the guard in OpenConfirmPopup lets the popup
            // be loaded again.
            Loader<DisassembleNewConfirmPopup>.Unload(dVariables.DisassembleNewConfirmPopup);
            dVariables.DisassembleNewConfirmPopup = null;
        }

        public static void OpenWarningPopup()
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            if (dVariables.DisassembleWarningPopup != null)
            {
                return;
            }

            dVariables.DisassembleWarningPopup = Loader<DisassembleWarningPopup>.Load(LoadCompleteDisassembleWarningPopup);
        }

        /// <summary>
        /// Only confirm and cancel handlers are wired here. The warning popup gets no list content.
        /// </summary>
        private static void LoadCompleteDisassembleWarningPopup(DisassembleWarningPopup objectControl)
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == dVariables.DisassembleWarningPopup);

            // Confirm Button
            dVariables.DisassembleWarningPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.NWarning.Confirm();
            dVariables.DisassembleWarningPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.NWarning.Cancel();

            // 초기화
            dVariables.DisassembleWarningPopup.Control.Enable(true);
        }

        public static void CloseWarningPopup()
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            Loader<DisassembleWarningPopup>.Unload(dVariables.DisassembleWarningPopup);
            dVariables.DisassembleWarningPopup = null;
        }

        /// <summary>
        /// resultTree maps an item table index to the count received, and goldleafCount is shown
        /// separately. Both are stored on the popup right after Load for the callback to read. If a
        /// result popup is already open, the call is ignored along with its data.
        /// </summary>
        public static void OpenResultPopup(Dictionary<short, int> resultTree, long goldleafCount)
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            if (dVariables.DisassembleItemResult != null)
            {
                return;
            }

            dVariables.DisassembleItemResult = Loader<DisassembleItemResult>.Load(LoadCompleteDisassembleItemResult);
            dVariables.DisassembleItemResult.resultTree = resultTree;
            dVariables.DisassembleItemResult.GoldleafCount = goldleafCount;
        }

        /// <summary>
        /// Adds one row per resultTree entry, with its localized name, icon and count. A goldleaf
        /// row follows only if the count is positive. The empty-list text is shown only when no row
        /// was added.
        /// </summary>
        private static void LoadCompleteDisassembleItemResult(DisassembleItemResult objectControl)
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == dVariables.DisassembleItemResult);

            // Button
            dVariables.DisassembleItemResult.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassemble.NResult.Confirm();
            dVariables.DisassembleItemResult.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassemble.NResult.Confirm();


            // 초기화
            dVariables.DisassembleItemResult.Control.Enable(true);
            // The empty-list text starts hidden and is re-enabled at the end only if the list is
            // still empty.
            dVariables.DisassembleItemResult.Control.DescEmpty.Disable();
            foreach (var lKeyPair in dVariables.DisassembleItemResult.resultTree)
            {
                var lItemIndex = lKeyPair.Key;
                var lItemCount = lKeyPair.Value;

                // Looks up the item table entry by index to get its language key and icon name.
                var dFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(lItemIndex);
                var lListItem = dVariables.DisassembleItemResult.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
                var dResultListItem = (ResultListItem)lListItem;

                string lItemName = Language.Static.Instance.GetMessage(dFlyweight.Language);
                dResultListItem.ItemName.SetText(lItemName, false);
                dResultListItem.Icon.SetSpriteCustomSize(dFlyweight.IconName, 2);
                dResultListItem.Count.SetText((long)lItemCount, false);
            }

            // A goldleaf count of 0 adds no row. An empty resultTree with 0 goldleaf therefore
            // leaves the list empty, which turns on DescEmpty below.
            if (dVariables.DisassembleItemResult.GoldleafCount > 0)
            {
                var lListItem = dVariables.DisassembleItemResult.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
                var dResultListItem = (ResultListItem)lListItem;

                string lItemName = Language.Static.Instance.GetMessage("Disassemble_ResultPopup_GoldLeaf");
                dResultListItem.ItemName.SetText(lItemName, false);
                dResultListItem.Icon.SetSpriteCustomSize("goldleaf_icon", 2);
                dResultListItem.Count.SetText(dVariables.DisassembleItemResult.GoldleafCount, false);
            }

            // 리스트 비었을 때 처리
            if (dVariables.DisassembleItemResult.Control.List.Count == 0)
            {
                dVariables.DisassembleItemResult.Control.DescEmpty.Enable();
            }
        }

        /// <summary>
        /// Unlike the other Open methods, there is no early return. Each call starts a new load and
        /// replaces whatever the slot held.
        /// </summary>
        public static void OpenFailPopup(string message)
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;

            dVariables.DisassembleFailPopup = Loader<DisassembleFailPopup>.Load(LoadCompleteDisassembleFailPopup);
            dVariables.DisassembleFailPopup.FailMessage = message;
        }

        private static void LoadCompleteDisassembleFailPopup(DisassembleFailPopup objectControl)
        {
            var dVariables = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == dVariables.DisassembleFailPopup);

            dVariables.DisassembleFailPopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NDisassemble.NFail.Close();
            // The message comes from FailMessage, which OpenFailPopup set right after Load
            // returned.
            dVariables.DisassembleFailPopup.Control.Desc.SetText(dVariables.DisassembleFailPopup.FailMessage, false);

            dVariables.DisassembleFailPopup.Control.Enable(true);
        }
    }
}
