/*
 * Runs the account-linking popup and its follow-up ID-list popup. Each open popup is kept in a
 * field of the shared Field object, so a non-null field means that popup is open. Open and
 * OpenIDList start a UI load and store the returned object. The load callbacks then enable the
 * control and attach the button handlers. SendLogin and SendID check the local association record
 * and the input before sending a request, and LoginSuccess and AssociationFail react with notices.
 * For one error code, AssociationFail also drops the local record and re-enables link buttons in
 * other open UIs.
 */
using Swift.Infra;

namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public static class AssociationPopup
    {
        /// <summary>
        /// 계정연동
        /// </summary>
        public static void Open()
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            // A non-null field means the popup is already open or loading, so a second call does
            // nothing.
            if (null != objectField.AssociationPopup) {
                return;
            }

            // Load returns the object at once and reports through LoadComplete. LoadComplete
            // asserts that its object is the one stored here, so the field must be set before the
            // callback runs.
            objectField.AssociationPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AssociationPopup>.Load(LoadComplete);
        }

        /// <summary>
        /// 로드완료
        /// </summary>
        /// <param name="objectControl">오브젝트 컨트롤</param>
        private static void LoadComplete(NGameObject.NObject.NField.NControl.AssociationPopup objectControl)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(objectControl == objectField.AssociationPopup);

            objectControl.Control.Enable();

            // In this code the popup's button handlers are attached only here, after loading, each
            // as a fresh handler instance.
            objectControl.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.Close();
            objectControl.Control.MaplePage.IDInputButton.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NMaplePage.IDInput();
            objectControl.Control.MaplePage.PWInputButton.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NMaplePage.PWInput();
            objectControl.Control.MaplePage.LoginButton.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NMaplePage.Login();
            objectControl.Control.ButtonEmailIDLogin.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NEmailPage.Login();
        }

        /// <summary>
        /// 계정연동 팝업 닫기
        /// </summary>
        public static void Close()
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            // Closing an already closed popup does nothing, so LoginSuccess can call Close without
            // checking first.
            if (null == objectField.AssociationPopup) {
                return;
            }

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AssociationPopup>.Unload(objectField.AssociationPopup);
            objectField.AssociationPopup = null;

            // The keyboard is closed only when a popup was actually open and has been unloaded.
            NGameProcess.NStatic.Keyboard.Close();
        }

        /// <summary>
        /// 로그인 버튼 누른 후 Send 함수
        /// </summary>
        public static void SendLogin()
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            // AssociationPopup is dereferenced without a null check, so this may only be called
            // while the popup exists.
            var objectMaplePage = objectField.AssociationPopup.Control.MaplePage;

            // A non-null stock for this association type means the account is already linked
            // locally, so no request is sent.
            var stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);

            // 이미 연동했으면 return
            if (null != stock) {
                NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_MAccountAlreadyLinked");
                return;
            }

            string id = objectMaplePage.IDValue;

            // The checks run in order: already linked, then empty ID, then empty password. The
            // first failure shows its notice and stops, so an empty ID with a filled password
            // shows only the ID notice.
            if (string.IsNullOrEmpty(id)) {
                NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_MapleID_Empty");
                return;
            }

            string pw = objectMaplePage.PWValue;

            if (string.IsNullOrEmpty(pw)) {
                NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_MapleID_PW_Empty");
                return;
            }

            // Only the ID goes to the trace; the password is not logged.
            Trace.WriteLine("SendLogin : " + id);

            // The popup stays open after sending and closes only through Close, which LoginSuccess
            // calls.
            Logic.NPerform.NGame.NOperate.QA_Association.Send(1, 2, id, pw);
        }

        /// <summary>
        /// 로그인 성공
        /// </summary>
        public static void LoginSuccess()
        {
            // 계정 연동 성공
            Debug.LogWarning("계정연동 성공");

            NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Success");

            // Close unloads the popup, clears the field and closes the keyboard.
            Close();
        }

        /// <summary>
        /// 로그인 실패
        /// </summary>
        public static void AssociationFail(uint errorCode)
        {
            // Each listed error code maps to one notice key. A code not listed here shows no
            // notice and changes no state in either switch.
            switch (errorCode) {
                case 0x10030091:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_CenterClosed");
                    break;
                case 0x10030092:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_DBFailed");
                    break;
                case 0x10030093:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_NotLinkMapleMAccount");
                    break;
                case 0x10030109:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_UnknownError");
                    break;
                case 0x10030110:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_MapleIDList");
                    break;
                case 0x1003009D:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_ProtectedAccount");
                    break;
                case 0x1003009E:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_CheckIDPassword");
                    break;
                case 0x1003009F:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_BlockAccount");
                    break;
                case 0x10030100:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_UnRegisteredAccount");
                    break;
                case 0x10030101:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_MAccountAlreadyLinked");
                    break;
                case 0x10030102:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_AccountAlreadyLinked");
                    break;
                case 0x10030103:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_AccountNotCyletixUser");
                    break;
                case 0x10030104:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_TransferredToNxEmailID");
                    break;
                case 0x10030105:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_WrongInformation");
                    break;
                case 0x10030106:
                    NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail");
                    break;
                case 0x10030111:
                    NFunction.NUI.SystemMessage.Notify("Execute_OnlineFail");
                    break;
            }

            // This second pass handles side effects, and only 0x10030093 changes state. For that
            // code the notice above is shown before the cleanup below.
            switch (errorCode) {
                case 0x10030093:
                {
                    var stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);

                    // Without a local record there is nothing to undo, so the UI refresh is
                    // skipped as well.
                    if (null == stock) {
                        break;
                    }

                    // Dropping the local record lets later SendLogin and SendID calls pass their
                    // already-linked check again.
                    Logic.Static.Entity.Account.Association.RemoveStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);

                    // 실패 했을 때 메뉴 리프레쉬
                    var objectField = NGameObject.NObject.Static.Instance.Field;

                    // Each of the three UIs is refreshed only if it and its controls are loaded.
                    // In each one the link button is enabled and the show-ID button or disable
                    // marker is turned off.
                    if (null != objectField) {
                        if (null != objectField.LaunchingEventReward && null != objectField.LaunchingEventReward.Control) {
                            objectField.LaunchingEventReward.Control.ButtonAssociation.Enable();
                            objectField.LaunchingEventReward.Control.ButtonShowID.Disable();
                        }

                        if (null != objectField.Duty && null != objectField.Duty.Control && null != objectField.Duty.Control.EventDailyTask) {
                            objectField.Duty.Control.EventDailyTask.ButtonAssociation.Enable();
                            objectField.Duty.Control.EventDailyTask.ButtonShowID.Disable();
                        }

                        if (null != objectField.NewOption && null != objectField.NewOption.Control) {
                            objectField.NewOption.Control.Info.BtnAssociation.Enable();
                            objectField.NewOption.Control.Info.BtnAssociationDisableObject.SetActive(false);
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// 메이플 계정 아이디 리스트 팝업 열기
        /// </summary>
        /// <param name="listID"></param>
        public static void OpenIDList(List<string> listID)
        {
            // An empty list shows a notice and the popup is never opened. A null list would throw
            // here, so callers must pass a list.
            if (0 == listID.Count) {
                Debug.LogWarning("존재하는 아이디가 없습니다.");
                NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_IDList_Empty");
                return;
            }

            var objectField = NGameObject.NObject.Static.Instance.Field;

            // As in Open, a non-null field blocks a second open.
            if (null != objectField.AssociationIDListPopup) {
                return;
            }

            objectField.AssociationIDListPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AssociationIDListPopup>.Load(LoadCompleteIDListPopup);

            // listID is assigned after Load returns, and LoadCompleteIDListPopup iterates it, so
            // the list must be in place before the load callback fires.
            objectField.AssociationIDListPopup.listID = listID;
        }

        /// <summary>
        /// ID 리스트 팝업 로드 완료
        /// </summary>
        /// <param name="objectControl">오브젝트 컨트롤</param>
        private static void LoadCompleteIDListPopup(NGameObject.NObject.NField.NControl.AssociationIDListPopup objectControl)
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(objectControl == objectField.AssociationIDListPopup);

            objectControl.Control.Enable();

            objectControl.Control.ButtonClose.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NIDList.Close();
            objectControl.Control.ButtonConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NIDList.Confirm();

            // The first ID is preselected and stored as selectedID, so Confirm can send without a
            // click. For ["a", "b"], "a" is shown selected and selectedID is "a".
            var firstInit = true;

            foreach (var id in objectControl.listID) {
                Debug.Log(id);

                var objectAssociationIDListPopup = objectField.AssociationIDListPopup.Control;

                // UIList.Add returns the created item, which is cast to IDListItem to reach its ID
                // label and select button.
                var listItem = objectAssociationIDListPopup.UIList.Add(new UIBase.NComponent.NList.ListItem());

                var objectIDListItem = listItem as NGameObject.NControl.NAssociationPopup.IDListItem;

                objectIDListItem.ID.SetText(id);

                if (firstInit) {
                    objectIDListItem.ButtonSelect.SetState(true, true);

                    // selectedID is read back from the label text rather than from id, so it holds
                    // whatever SetText put on the label.
                    objectField.AssociationIDListPopup.selectedID = objectIDListItem.ID.Label.text;

                    firstInit = false;
                }


                // Every item gets its own select handler, including the preselected one.
                objectIDListItem.ButtonSelect.Handler = new NGameProcess.NField.NHandler.NControl.NAssociationPopup.NIDList.SelectListItem();
            }
        }

        /// <summary>
        /// 메이플 계정 ID 리스트 팝업 닫기
        /// </summary>
        public static void CloseIDList()
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            // Unlike Close, this has no null guard and leaves the keyboard alone; it unloads
            // whatever the field holds and then clears it.
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AssociationIDListPopup>.Unload(objectField.AssociationIDListPopup);

            objectField.AssociationIDListPopup = null;
        }

        /// <summary>
        /// 리스트 ID 선택
        /// </summary>
        public static void SelectID()
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            // All items are deselected first, so at most one is selected after the click.
            foreach (var listItem in objectField.AssociationIDListPopup.Control.UIList.ListItem) {
                var objectIDListItem = listItem.Item as NGameObject.NControl.NAssociationPopup.IDListItem;

                objectIDListItem.ButtonSelect.SetState(false, true);
            }

            // Temp holds the button that was just clicked. If it is null, all items stay
            // deselected but selectedID keeps its previous value.
            var clickButton = UIBase.NComponent.Static.Instance.Temp;

            if (null == clickButton) {
                return;
            }

            // The clicked button's GameObject carries the IDListItem component, which provides its
            // label and select button.
            var clickObjectIDListItem = clickButton.GetComponent<NGameObject.NControl.NAssociationPopup.IDListItem>();

            clickObjectIDListItem.ButtonSelect.SetState(true, true);

            objectField.AssociationIDListPopup.selectedID = clickObjectIDListItem.ID.Label.text;
        }

        /// <summary>
        /// 리스트 ID 전송
        /// </summary>
        public static void SendID()
        {
            var objectField = NGameObject.NObject.Static.Instance.Field;

            // selectedID is set for the first item on load and again on each SelectID click that
            // has a clicked button.
            string id = objectField.AssociationIDListPopup.selectedID;

            var stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);

            // The already-linked check runs before the empty-ID check, so a linked account gets
            // that notice even when no ID is chosen.
            if (null != stock) {
                NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_Fail_MAccountAlreadyLinked");
                return;
            }

            if (string.IsNullOrEmpty(id)) {
                NFunction.NUI.SystemMessage.Notify("MapleOnline_Association_IDList_Not_Selected");
                return;
            }

            Logic.NPerform.NGame.NOperate.QA_ChoiceOnlineID.Send(id);

            // The ID-list popup closes right after sending. On either early return it stays open,
            // so the user can pick again.
            CloseIDList();
        }

        /// <summary>
        /// 로그아웃 보냄
        /// </summary>
        public static void SendLogout()
        {
        }

        /// <summary>
        /// 로그아웃 패킷 도착
        /// </summary>
        public static void Logout()
        {
        }
    }
}
