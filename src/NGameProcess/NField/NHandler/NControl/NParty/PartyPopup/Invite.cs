/*
 * Opens the user list window from the party popup's invite button. If field.UserList is already
 * set, OnUp only switches that window to the Info tab and leaves the party popup open. Otherwise
 * it starts loading the "UserList" UI with LoadCompleteUI as the callback, keeps the returned
 * object in field.UserList, unloads the party popup and closes the keyboard. LoadCompleteUI then
 * attaches a handler to each button of the window and its sub-popups, opens the control and
 * selects the Info tab. Both methods share the field.UserList and field.PartyPopup slots on the
 * Static.Instance.Field singleton.
 */
namespace NGameProcess.NField.NHandler.NControl.NParty.PartyPopup
{
    /// <summary>

    /// 파티원 초대 - UserList 윈도우 열기

    /// </summary>

    public class Invite : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        /// <summary>
        /// Press, long-press and hover are ignored; the whole action runs on release.
        /// </summary>
        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // A non-null slot means the window is loaded or still loading, so a second load is
            // never started.
            if(field.UserList != null)
            {
                // Reuse the existing window. The early return skips the unload of the party popup
                // and the keyboard close below, so both stay as they were.
                NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Info);
                return;
            }



            // The object is stored before LoadCompleteUI runs, because the callback asserts
            // against field.UserList and reads every control through it. This means the callback
            // is expected to fire after Load returns. Setting the slot now also sends a repeat tap
            // during loading into the branch above.
            field.UserList = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.UserList>.Load("UserList", LoadCompleteUI);

            // The party popup is released through the same generic Loader and its slot is nulled,
            // so code that tests field.PartyPopup for null sees it as closed.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(field.PartyPopup);
            field.PartyPopup = null;

            // The keyboard is closed only on the fresh-load path.
            NGameProcess.NStatic.Keyboard.Close();
        }

        #endregion



        /// <summary>

        /// UI 로딩이 완료됐을 때

        /// </summary>

        /// <param name="objectControl"></param>

        private static void LoadCompleteUI(NGameObject.NObject.NField.NControl.UserList objectControl)
        {
            // This is the load callback for the UserList UI; objectControl is the object that
            // finished loading. The body works through field.UserList, so the assert below ties
            // the two together.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // A mismatch means the slot was replaced or cleared between Load and this callback.
            Swift.Infra.Trace.Assert(objectControl == field.UserList);



            // The tab strip takes its ChangeTab handler through Link, while every button below
            // takes a plain Handler assignment.
            field.UserList.Control.UserListSet.Tab.Link(new NGameProcess.NField.NHandler.NControl.NUserList.ChangeTab());

            // These are the window-level buttons: close, and the search button that opens the
            // UserSearch popup handlers wired further down.
            field.UserList.Control.UserListSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.Close();

            field.UserList.Control.UserListSet.UserSearchButton.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.UserSearch();

            // The Info, Friend and Guild sets each get a separate PartyInvite instance, so one
            // handler type serves the invite button on three tabs.
            field.UserList.Control.UserListSet.InfoSet.BtnPartyInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyInvite();

            field.UserList.Control.UserListSet.InfoSet.BtnFriendInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.FriendInvite();

            field.UserList.Control.UserListSet.FriendSet.BtnPartyInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyInvite();

            field.UserList.Control.UserListSet.FriendSet.BtnFriendDelete.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.FriendDelete();

            field.UserList.Control.UserListSet.FriendSet.BtnFriendFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.FriendFollow();

            // The party tab's four actions are change leader, kick, leave and follow leader.
            field.UserList.Control.UserListSet.PartySet.BtnChangeLeader.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.ChangeLeader();

            field.UserList.Control.UserListSet.PartySet.BtnKick.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.Kick();

            field.UserList.Control.UserListSet.PartySet.BtnLeave.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.Leave();

            field.UserList.Control.UserListSet.PartySet.BtnLeaderFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyLeaderFollow();

            field.UserList.Control.UserListSet.GuildSet.BtnPartyInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyInvite();



            // 팝업

            field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyChangeLeader);

            // The confirm handler is specific to each popup, while cancel uses the shared Cancel
            // class constructed with that popup's EPopupType value.
            field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyChangeLeader();



            // The same pairing repeats for each confirmation popup: a Cancel given its own
            // EPopupType plus a dedicated confirm handler.
            field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyInvite);

            field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyInvite();



            field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyKick);

            field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyKick();



            field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyLeave);

            field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyLeave();



            field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendDelete);

            field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmFriendDelete();



            field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendInvite);

            field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmFriendInvite();



            // FriendFollow has a help button and a close button that reuses Cancel with
            // EPopupType.FriendFollow. Its nested FriendFollowHelp panel gets a separate close
            // handler.
            field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnHelp.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.FriendFollowHelp();

            field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollow);

            field.UserList.Control.UserListSet.UserListPopup.FriendFollow.FriendFollowHelp.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.FriendFollowHelpClose();



            // FriendFollowConfirm exposes BtnClose rather than BtnCancel, and it still receives a
            // type-tagged Cancel.
            field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmFriendFollow();

            field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollowConfirm);



            // The search popup wires confirm, cancel and the input box, which has its own handler
            // so tapping it can be handled.
            field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmUserSearch();

            field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearch);

            field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnInputBox.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchInputBox();



            // The failure popup has a single confirm button.
            field.UserList.Control.UserListSet.UserListPopup.UserSearchFail.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmUserSearchFail();



            // The success popup has enabled and disabled variants of the party, friend and guild
            // invite buttons. Each variant gets its own handler, so a tap on a disabled button is
            // also handled.
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnUserInfo.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessUserInfo();

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearchSuccess);

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyEnable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteParty();

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyDisable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInvitePartyDisable();

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendEnable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteFriend();

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendDisable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteFriendDisable();

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildEnable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteGuild();

            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildDisable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteGuildDisable();



            // This is the same object as field.UserList.Control, reached again through the
            // singleton.
            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;

            // The window is opened only after every handler above is assigned.
            control.Open();



            // Info is the starting tab, matching what OnUp selects when the window is already
            // open.
            NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Info);
        }
    }
}
