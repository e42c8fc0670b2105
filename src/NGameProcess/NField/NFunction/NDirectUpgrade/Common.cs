/*
 * Drives the direct item upgrade popup through its screens. An Open overload loads the popup UI
 * into the shared Field object. LoadComplete enables it and shows item selection, SetPopup_Confirm
 * records the chosen target and shows confirmation, Handle_Confirm sends the upgrade request, and
 * SetPopup_Result shows the outcome. Shared state (useItem, targetItem, BaseItemOpenPopupData)
 * lives on the Field's DirectUpgradePopup holder, which Open sets and Close clears. Methods after
 * LoadComplete dereference that holder and its Control without null checks, so they expect the
 * popup to be open and loaded.
 */
using System;
using UnityEngine;

/// <summary>
/// 아이템 직접 강화
/// </summary>
namespace NGameProcess.NField.NFunction.NDirectUpgrade {
    public class Common {
        //--------------------------------------------------------------------------
        //! @note static public
        //--------------------------------------------------------------------------
        /// <summary>
        /// 공용 UI 열기
        /// </summary>
        static public void Open(Logic.NFeature.Item item) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // Only one popup can exist: a second Open while a holder is present is ignored, so the
            // first call's useItem is kept.
            if (featureObject.DirectUpgradePopup != null) {
                return;
            }

            // Load returns the holder, which is stored in the Field before useItem is set on it;
            // LoadComplete is passed in to finish setup once the UI is loaded.
            featureObject.DirectUpgradePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DirectUpgradePopup> .Load("DirectUpgradePopup", LoadComplete);
            featureObject.DirectUpgradePopup.useItem = item;
        }

        /// <summary>
        /// Works like the item overload, but also keeps an OpenPopupData built from the item popup
        /// info, so Close can reopen that item popup afterwards.
        /// </summary>
        static public void Open(NGameObject.NControl.NItemPopup.NData.Info info) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;

            if (featureObject.DirectUpgradePopup != null) {
                return;
            }

            NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
            // The base open type copies the info's contents type, button type and contents data,
            // with true as the last argument; no compare view is kept.
            openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(info.ContentsType, info.ButtonType, info.ContentsData, true);
            openPopupData.CompareOpenType = null;
            openPopupData.ItemFeature = info.ItemFeature;
            openPopupData.ItemFlyweight = info.ItemFlyweight;

            featureObject.DirectUpgradePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DirectUpgradePopup>.Load("DirectUpgradePopup", LoadComplete);
            featureObject.DirectUpgradePopup.BaseItemOpenPopupData = openPopupData;
            featureObject.DirectUpgradePopup.useItem = info.ItemFeature;
        }

        /// <summary>
        /// 공용 UI 닫기
        /// </summary>
        static public void Close() {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if (featureObject.DirectUpgradePopup == null) {
                return;
            }

            // A null Control means the UI has not finished loading; Close then returns and the
            // holder stays in place.
            if (null == featureObject.DirectUpgradePopup.Control) {
                return;
            }

            // 개편(2017_08)
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == true && featureObject.DirectUpgradePopup.BaseItemOpenPopupData != null) {
                bool containItem = Logic.Static.Entity.User.Bag.ItemTree.ContainsKey(featureObject.DirectUpgradePopup.BaseItemOpenPopupData.ItemFeature.Base.ItemNo);
                if (containItem == true) {
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(featureObject.DirectUpgradePopup.BaseItemOpenPopupData);
                }
            }

            NGameObject.NControl.DirectUpgradePopup popupControl = featureObject.DirectUpgradePopup.Control;
            // Unloading and then clearing the reference lets the next Open load a fresh popup.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DirectUpgradePopup> .Unload(featureObject.DirectUpgradePopup);
            featureObject.DirectUpgradePopup = null;
        }

        //--------------------------------------------------------------------------
        //! @note static private
        //--------------------------------------------------------------------------
        static private void LoadComplete(NGameObject.NObject.NField.NControl.DirectUpgradePopup objectControl) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // The loaded object must be the holder Open stored in the Field.
            Swift.Infra.Trace.Assert(objectControl == featureObject.DirectUpgradePopup);

            // Any open item info popup is closed before the upgrade popup is enabled.
            if (featureObject.ItemInfoPopup != null) {
                NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Close();
            }
            NGameObject.NControl.DirectUpgradePopup popupControl = featureObject.DirectUpgradePopup.Control;
            popupControl.Enable(true);

            SetPopup_SelectItem();
        }

        /// <summary>
        /// 아이템 선택 화면 셋팅
        /// </summary>
        static public void SetPopup_SelectItem() {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.DirectUpgradePopup popupControl = featureObject.DirectUpgradePopup.Control;
            
            popupControl.PopupEnable(NGameObject.NControl.DirectUpgradePopup.Type.SelectItem);
            // targetItem is passed by ref, so the selection screen can read and replace the stored
            // target directly.
            popupControl.DirectUpgradeSelectItem.SetPopup(ref featureObject.DirectUpgradePopup.targetItem);
        }

        /// <summary>
        /// 직접 강화 확인 팝업 셋팅
        /// </summary>
        static public void SetPopup_Confirm(Logic.NFeature.Item item) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // The target is stored first because Handle_Confirm reads it when the request is sent.
            featureObject.DirectUpgradePopup.targetItem = item;
            NGameObject.NControl.DirectUpgradePopup popupControl = featureObject.DirectUpgradePopup.Control;
            popupControl.PopupEnable(NGameObject.NControl.DirectUpgradePopup.Type.Confirm);
            popupControl.DirectUpgradeConfirm.SetPopup();
        }

        /// <summary>
        /// 직접 강화 결과 팝업 셋팅
        /// </summary>
        static public void SetPopup_Result(int option1, int option2) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.DirectUpgradePopup popupControl = featureObject.DirectUpgradePopup.Control;
            popupControl.PopupEnable(NGameObject.NControl.DirectUpgradePopup.Type.Result);
            popupControl.DirectUpgradeResult.SetPopup(option1, option2);
        }

        /// <summary>
        /// 직접 강화 확인 팝업에서 애니메이션 시작한다.
        /// </summary>
        static public void StartAnimation_Confirm(int prevLv, int finalLv) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.DirectUpgradePopup popupControl = featureObject.DirectUpgradePopup.Control;
            popupControl.DirectUpgradeConfirm.StartAnimation(prevLv, finalLv);
        }

        /// <summary>
        /// 재료 아이템 강화 요청
        /// </summary>
        static public void Handle_Confirm() {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // Without a selected target nothing is sent and the popup closes; otherwise the
            // request carries the material's ItemNo and then the target's ItemNo.
            if (featureObject.DirectUpgradePopup.targetItem == null) {
                Close();
                return;
            }

            Logic.NPerform.NGame.NItem.QA_UseDirectUpgrade.Send(featureObject.DirectUpgradePopup.useItem.Base.ItemNo, featureObject.DirectUpgradePopup.targetItem.Base.ItemNo);
        }

        static public void Handle_CancleConfirm() {
            // Cancelling confirmation goes back to the selection screen and keeps the stored
            // targetItem.
            SetPopup_SelectItem();
        }
    }
}
