/*
 * Opens the user list window and wires every button in it. OnUp loads the "UserList" control
 * unless the field already holds one. The instance LoadCompleteUI runs the field's generic UI
 * step, then the static setup, then font setup. The static setup links the tab, attaches a new
 * handler to each list and popup button, opens the control and shows the tab stored on it.
 * Field.UserList is the shared state that both the guard and the setup read.
 */
using ClientLogic.Table.NFlyweight.NMessage;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NUserList;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NUserList;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject;
using NGameObject.NResource;
using NBase.NObject;
using Swift.Infra;
using UnityEngine;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceObjectList
{
    /// <summary>
    /// 유저 리스트 열기
    /// </summary>
    public class Open : IHandler
    {
        public Open()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            Field field = Static.Instance.Field;
            // Because field.UserList is set from Load's return value, any non-null result makes
            // later taps return here without reloading.
            if(field.UserList != null)
                return;

            // Unlike the other handlers' loads, this one passes the resource name "UserList". The
            // delegate is built from Open.LoadCompleteUI, using the overload that matches
            // LoadSuccess.
            field.UserList = Loader<global::NGameObject.NObject.NField.NControl.UserList>.Load(
                "UserList", new Loader<global::NGameObject.NObject.NField.NControl.UserList>.LoadSuccess(Open.LoadCompleteUI));
        }

        /// <summary>
        /// Typed setup; the assertion requires the passed control to be the one stored on the
        /// field, which every line below goes through.
        /// </summary>
        static void LoadCompleteUI(global::NGameObject.NObject.NField.NControl.UserList objectControl)
        {
            Field field = Static.Instance.Field;
            Trace.Assert(objectControl == field.UserList);

            // Wires the tab, close and search buttons of the list itself.
            field.UserList.Control.UserListSet.Tab.Link(new ChangeTab());
            field.UserList.Control.UserListSet.CloseButton.Handler        = new Close();
            field.UserList.Control.UserListSet.UserSearchButton.Handler   = new UserSearch();

            //유저 상세정보
            field.UserList.Control.UserListSet.InfoSet.BtnPartyInvite.Handler       = new NUserList.PartyInvite();
            // The detail view's party invite and friend invite buttons each get a fresh handler;
            // PartyInvite is also created separately for the friend and guild lists.
            field.UserList.Control.UserListSet.InfoSet.BtnFriendInvite.Handler      = new NUserList.FriendInvite();
            //친구 리스트
            field.UserList.Control.UserListSet.FriendSet.BtnPartyInvite.Handler     = new NUserList.PartyInvite();
            // Friend list actions: delete and follow, alongside the party invite above.
            field.UserList.Control.UserListSet.FriendSet.BtnFriendDelete.Handler    = new NUserList.FriendDelete();
            field.UserList.Control.UserListSet.FriendSet.BtnFriendFollow.Handler    = new NUserList.FriendFollow();
            //파티 리스트
            field.UserList.Control.UserListSet.PartySet.BtnChangeLeader.Handler     = new NUserList.ChangeLeader();
            // Party list actions; kick, leave and leader change each have a confirm popup wired
            // further down.
            field.UserList.Control.UserListSet.PartySet.BtnKick.Handler             = new NUserList.Kick();
            field.UserList.Control.UserListSet.PartySet.BtnLeave.Handler            = new NUserList.Leave();
            field.UserList.Control.UserListSet.PartySet.BtnLeaderFollow.Handler     = new NUserList.PartyLeaderFollow();
            //길드 리스트
            field.UserList.Control.UserListSet.GuildSet.BtnPartyInvite.Handler      = new NUserList.PartyInvite();

	    // 파티 리더 변경 팝업
		field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnCancel.Handler    = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyChangeLeader);
	    // Every popup pairs a confirm handler class of its own with a shared Cancel class. Cancel
	    // is built with the EPopupType of that popup, for example PartyChangeLeader here.
	    field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnConfirm.Handler   = new NUserList.NUserListPopup.ConfirmPartyChangeLeader();
	    // 파티 초대 팝업
		field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnCancel.Handler          = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyInvite);
	    field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnConfirm.Handler         = new NUserList.NUserListPopup.ConfirmPartyInvite();
	    // 파티 킥 팝업
		field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnCancel.Handler            = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyKick);
	    field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnConfirm.Handler           = new NUserList.NUserListPopup.ConfirmPartyKick();
	    // 파티 탈퇴 팝업
		field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnCancel.Handler           = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyLeave);
	    field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnConfirm.Handler          = new NUserList.NUserListPopup.ConfirmPartyLeave();
	    // 친구 삭제 팝업
		field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnCancel.Handler         = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendDelete);
	    field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnConfirm.Handler        = new NUserList.NUserListPopup.ConfirmFriendDelete();
	    // 친구 초대 팝업
		field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnCancel.Handler         = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendInvite);
	    field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnConfirm.Handler        = new NUserList.NUserListPopup.ConfirmFriendInvite();
	    // 친구 추종 팝업
		field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnHelp.Handler           = new NUserList.NUserListPopup.FriendFollowHelp();
		// In the follow popup, the close button takes Cancel with FriendFollow, while the nested
		// help panel's close uses its own FriendFollowHelpClose handler.
		field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnClose.Handler          = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollow);
	    field.UserList.Control.UserListSet.UserListPopup.FriendFollow.FriendFollowHelp.BtnClose.Handler  = new NUserList.NUserListPopup.FriendFollowHelpClose();
	    // 친구 추종 컨펌 팝업
	    field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmFriendFollow();
	    // The follow confirm popup closes through Cancel with FriendFollowConfirm, a separate type
	    // value from FriendFollow.
	    field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnClose.Handler   = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollowConfirm);
		// 유저 검색 팝업
		field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnConfirm.Handler          = new NUserList.NUserListPopup.ConfirmUserSearch();
		field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnCancel.Handler           = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearch);
		// Besides confirm and cancel, the search input box also gets a handler.
		field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnInputBox.Handler         = new NUserList.NUserListPopup.UserSearchInputBox();
		// 유저 검색 실패 팝업
		field.UserList.Control.UserListSet.UserListPopup.UserSearchFail.BtnConfirm.Handler      = new NUserList.NUserListPopup.ConfirmUserSearchFail();
        // 유저 검색 성공 팝업
		field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnUserInfo.Handler  = new NUserList.NUserListPopup.UserSearchSuccessUserInfo();
		field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnClose.Handler     = new NUserList.NUserListPopup.Cancel(global::NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearchSuccess);
        // Invite buttons come in enabled and disabled pairs for party, friend and guild, and each
        // button is bound to a distinct handler class, so a disabled button runs its own Disable
        // handler.
        field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyEnable.Handler    = new NUserList.NUserListPopup.UserSearchSuccessInviteParty();
        field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyDisable.Handler   = new NUserList.NUserListPopup.UserSearchSuccessInvitePartyDisable();
        field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendEnable.Handler   = new NUserList.NUserListPopup.UserSearchSuccessInviteFriend();
        field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendDisable.Handler  = new NUserList.NUserListPopup.UserSearchSuccessInviteFriendDisable();
        field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildEnable.Handler    = new NUserList.NUserListPopup.UserSearchSuccessInviteGuild();
        field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildDisable.Handler   = new NUserList.NUserListPopup.UserSearchSuccessInviteGuildDisable();
        
    	// The control is opened only after every handler above is set.
    	global::NGameObject.NControl.UserList control = field.UserList.Control;
        control.Open();
        // Shows the tab held in UserListSet.eTab, through the user list function. The fully
        // qualified name separates it from the control and field members named UserList.
        global::NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(control.UserListSet.eTab);
        }
        
        /// <summary>
        /// Generic load callback: the field's UI step runs first, then the static setup, which
        /// already opens the window, and fonts are applied last.
        /// </summary>
        public void LoadCompleteUI(Object obj, IContext context)
        {
            Field field = Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            Open.LoadCompleteUI(field.UserList);
            Common.SetFont(field.UserList.Control);
        }
    }
}
