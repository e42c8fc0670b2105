/*
 * Opens the user list window from a menu button and wires every control in it. On release, OnUp
 * does one of two things: if field.UserList already exists it only closes the menu, and otherwise
 * it starts a load and stores the returned object in field.UserList. The Object/IContext overload
 * of LoadCompleteUI takes the loaded object and first passes it to field.LoadCompleteUI. The
 * static overload then attaches a handler to each button and popup, enables and opens the window,
 * and selects its current tab. Fonts are applied last. Both overloads reach the field through the
 * global singleton instead of passing it along.
 */
using NBase.NObject;
using NGameObject.NResource;
using NGameObject.NObject.NField.NControl;
using Object = UnityEngine.Object;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Friend : IHandler
    {
        /// <summary>
        /// Press, long press and hover do nothing; only releasing the button acts.
        /// </summary>
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // A non-null UserList was set by an earlier tap, so a second tap only closes the menu
            // and no second copy is loaded.
            if (field.UserList != null)
            {
                NFunction.NUI.Menu.Disable();
                return;
            }
            // The object returned by Load is stored right away, so later taps see it through the
            // check above; the completion step asserts that the loaded object is this same one.
            field.UserList = NFunction.NResource.NUI.Loader<UserList>.Load("UserList", LoadCompleteUI);
        }

        /// <summary>
        /// Wires the loaded user list. It closes the menu, confirms that objectControl is the
        /// stored field.UserList, and attaches a new handler object to each button. Every handler
        /// is assigned before Enable and Open are called.
        /// </summary>
        private static void LoadCompleteUI(UserList objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            NFunction.NUI.Menu.Disable();
            Swift.Infra.Trace.Assert(objectControl == field.UserList);
            // The tab strip is linked to a ChangeTab handler through Link rather than through a
            // Handler property.
            field.UserList.Control.UserListSet.Tab.Link(new NUserList.ChangeTab());
            field.UserList.Control.UserListSet.CloseButton.Handler = new NUserList.Close();
            field.UserList.Control.UserListSet.UserSearchButton.Handler = new NUserList.UserSearch();
            // PartyInvite is created separately for the info, friend and guild sets, so each of
            // those buttons holds its own instance.
            field.UserList.Control.UserListSet.InfoSet.BtnPartyInvite.Handler = new NUserList.PartyInvite();
            field.UserList.Control.UserListSet.InfoSet.BtnFriendInvite.Handler = new NUserList.FriendInvite();
            field.UserList.Control.UserListSet.FriendSet.BtnPartyInvite.Handler = new NUserList.PartyInvite();
            field.UserList.Control.UserListSet.FriendSet.BtnFriendDelete.Handler = new NUserList.FriendDelete();
            field.UserList.Control.UserListSet.FriendSet.BtnFriendFollow.Handler = new NUserList.FriendFollow();
            field.UserList.Control.UserListSet.PartySet.BtnChangeLeader.Handler = new NUserList.ChangeLeader();
            field.UserList.Control.UserListSet.PartySet.BtnKick.Handler = new NUserList.Kick();
            field.UserList.Control.UserListSet.PartySet.BtnLeave.Handler = new NUserList.Leave();
            field.UserList.Control.UserListSet.PartySet.BtnLeaderFollow.Handler = new NUserList.PartyLeaderFollow();
            field.UserList.Control.UserListSet.GuildSet.BtnPartyInvite.Handler = new NUserList.PartyInvite();
            // Cancel and close buttons of every popup use the one Cancel class, constructed with
            // that popup's EPopupType; each confirm button gets a class specific to its popup.
            field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyChangeLeader);
            field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmPartyChangeLeader();
            field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyInvite);
            field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmPartyInvite();
            field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyKick);
            field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmPartyKick();
            field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyLeave);
            field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmPartyLeave();
            field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendDelete);
            field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmFriendDelete();
            field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendInvite);
            field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmFriendInvite();
            field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnHelp.Handler = new NUserList.NUserListPopup.FriendFollowHelp();
            field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnClose.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollow);
            // The help panel nested inside the FriendFollow popup has its own close handler,
            // separate from the popup's Cancel.
            field.UserList.Control.UserListSet.UserListPopup.FriendFollow.FriendFollowHelp.BtnClose.Handler = new NUserList.NUserListPopup.FriendFollowHelpClose();
            field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmFriendFollow();
            field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnClose.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollowConfirm);
            field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmUserSearch();
            field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnCancel.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearch);
            field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnInputBox.Handler = new NUserList.NUserListPopup.UserSearchInputBox();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchFail.BtnConfirm.Handler = new NUserList.NUserListPopup.ConfirmUserSearchFail();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnUserInfo.Handler = new NUserList.NUserListPopup.UserSearchSuccessUserInfo();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnClose.Handler = new NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearchSuccess);
            // The search-result invite buttons come in Enable and Disable pairs for party, friend
            // and guild, and each button of a pair gets its own handler class.
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyEnable.Handler = new NUserList.NUserListPopup.UserSearchSuccessInviteParty();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyDisable.Handler = new NUserList.NUserListPopup.UserSearchSuccessInvitePartyDisable();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendEnable.Handler = new NUserList.NUserListPopup.UserSearchSuccessInviteFriend();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendDisable.Handler = new NUserList.NUserListPopup.UserSearchSuccessInviteFriendDisable();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildEnable.Handler = new NUserList.NUserListPopup.UserSearchSuccessInviteGuild();
            field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildDisable.Handler = new NUserList.NUserListPopup.UserSearchSuccessInviteGuildDisable();
            // control is the same field.UserList.Control, fetched again through the singleton.
            var control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            control.Enable();
            control.Open();
            // ChangeTab is called with the tab already stored in eTab, so the window starts on
            // that tab rather than on a fixed one.
            NFunction.NUserList.UserList.ChangeTab(control.UserListSet.eTab);
        }

        /// <summary>
        /// Order matters here: field.LoadCompleteUI runs before the user list is wired, and
        /// Common.SetFont runs only after the window has been enabled and opened.
        /// </summary>
        public void LoadCompleteUI(Object obj, IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadCompleteUI(field.UserList);
            Common.SetFont(field.UserList.Control);
        }
    }
}
