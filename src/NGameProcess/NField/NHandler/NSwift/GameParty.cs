using ChatData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ETab = NGameObject.NControl.NUserList.UserListSet.ETab;
using NObject = NGameObject.NObject;
using NUI = NGameProcess.NField.NFunction.NUI;
using Chat = NGameProcess.NField.NFunction.NChat.Chat;
using PartyPanel = NGameProcess.NField.NFunction.NUI.NMainInterface.PartyPanel;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives party events. The replies have already changed Player.Party; these methods redraw
    /// the party panel, the party popup and the user list's party tab, put invitations into the
    /// chat, where they are answered, and show the system messages.
    /// </summary>
    internal class GameParty : Logic.NEvent.IGameParty
    {
        public GameParty()
        {

        }

        /// <summary>
        /// The user list control while its party tab is shown, else null.
        /// </summary>
        private static NGameObject.NControl.UserList PartyTabControl()
        {
            var field = NObject.Static.Instance.Field;
            if (null == field || null == field.UserList || null == field.UserList.Control)
                return null;
            if (ETab.Party != field.UserList.Control.UserListSet.eTab)
                return null;
            return field.UserList.Control;
        }

        /// <summary>
        /// Redraws everything that shows the party: the side panel, the open party popup (join or
        /// supervise part, as membership now is) and the party tab of the user list.
        /// </summary>
        private static void Refresh()
        {
            RefreshPanel();
            if (null != PartyTabControl())
                NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(ETab.Party);
        }

        /// <summary>
        /// The side panel and the open party popup only; the party tab is left to the caller.
        /// </summary>
        private static void RefreshPanel()
        {
            var field = NObject.Static.Instance.Field;
            if (null == field)
                return;

            if (null != field.MainInterface && null != field.MainInterface.Control)
                PartyPanel.UpdatePanel();

            if (null != field.PartyPopup && null != field.PartyPopup.Control)
            {
                var type = PartyPanel.IsJoining() ? NGameObject.NControl.PartyPopup.PType.Supervise : NGameObject.NControl.PartyPopup.PType.Join;
                NGameProcess.NField.NFunction.Party.PartyPopupOpen(type);
            }
        }

        /// <summary>
        /// Keeps an invitation in the chat; accepting sends CQ_Accept, refusing CN_Refusal.
        /// </summary>
        private static void AddInvite(NGameObject.NControl.NChat.FormatType formatType, ulong charNo, uint handle, string charName, uint partyFrame, ushort infraIndex, ushort channelIndex, bool partyExp)
        {
            ChatData chatData = new ChatData();
            chatData.Type = NGameObject.NControl.NChat.Type.PartyInvite;
            chatData.FormatType = formatType;
            chatData.CharNo = charNo;
            chatData.AgentHandle = handle;
            chatData.Name = charName;
            chatData.PartyInvite.PartyFrame = partyFrame;
            chatData.PartyInvite.infraIndex = infraIndex;
            chatData.PartyInvite.channelIndex = channelIndex;
            chatData.PartyInvite.partyExp = partyExp;
            Chat.Add(chatData);
            // The chat's quick chat pops it up with its accept and refuse buttons.
            NObject.Static.Instance.Field.Chat.Control.QuickChat.SetEnable(chatData);
        }

        public void OnInvite(string charName)
        {
            NUI.SystemMessage.Notify("Party_Invite", charName);
        }

        public void OnInvite(ulong requesterCharNo, uint requesterHandle, string requesterCharName, uint PartyFrame, ushort infraIndex, ushort channelIndex, bool partyExp)
        {
            AddInvite(NGameObject.NControl.NChat.FormatType.Join, requesterCharNo, requesterHandle, requesterCharName, PartyFrame, infraIndex, channelIndex, partyExp);
        }

        public void OnJoinRequest(string charName)
        {
            NUI.SystemMessage.Notify("Party_JoinRequest", charName);
        }

        public void OnJoinRequest(ulong requesterCharNo, uint requesterHandle, string requesterCharName, uint PartyFrame, ushort infraIndex, ushort channelIndex)
        {
            AddInvite(NGameObject.NControl.NChat.FormatType.Accept, requesterCharNo, requesterHandle, requesterCharName, PartyFrame, infraIndex, channelIndex, Logic.Static.Entity.User.Property.Player.PartyExp);
        }

        public void OnRefusal(string charName)
        {
            NUI.SystemMessage.Notify("Party_Refusal", charName);
        }

        public void OnJoinRefusal(string charName)
        {
            NUI.SystemMessage.Notify("Party_JoinRefusal", charName);
        }

        public void OnJoin()
        {
            Refresh();
            PartyPanel.MarkNew();
        }

        public void OnLeave()
        {
            Refresh();
        }

        /// <summary>
        /// A party can be joined automatically; the chat asks, and accepting turns auto-join on.
        /// </summary>
        public void OnCheckJoinPossible(ulong myCharNo, uint myHandle, string myCharName)
        {
            ChatData chatData = new ChatData();
            chatData.Type = NGameObject.NControl.NChat.Type.AutomaticJoinPossbleParty;
            chatData.CharNo = myCharNo;
            chatData.AgentHandle = myHandle;
            chatData.Name = myCharName;
            Chat.Add(chatData);
            NObject.Static.Instance.Field.Chat.Control.QuickChat.SetEnable(chatData);
        }

        public void OnChangeLeader()
        {
            Refresh();
        }

        public void OnKick(uint handle, string charName, ulong charNo)
        {
            // The player's own kick has already cleared the party; a member's kick removed the member.
            if (handle == Logic.Static.Entity.User.Handle)
            {
                Refresh();
                NUI.SystemMessage.Notify("Party_KickMe");
                return;
            }

            NGameProcess.NField.NFunction.NUserList.Static.Instance.GetTab(ETab.Party).Remove(charNo);
            RefreshPanel();
            NUI.SystemMessage.Notify("Party_Kick", charName);
        }

        public void OnJoin(Logic.NFeature.Party.Partner partner)
        {
            if (null != PartyTabControl())
            {
                var tab = NGameProcess.NField.NFunction.NUserList.Static.Instance.GetTab(ETab.Party) as NGameProcess.NField.NFunction.NUserList.NTab.Party;
                tab.Insert(partner);
            }

            RefreshPanel();
            PartyPanel.MarkNew();
            NUI.SystemMessage.Notify("Party_Join", partner.CharName);
        }

        public void OnLeave(Logic.NFeature.Party.Partner partner)
        {
            NGameProcess.NField.NFunction.NUserList.Static.Instance.GetTab(ETab.Party).Remove(partner.CharNo);
            RefreshPanel();
            NUI.SystemMessage.Notify("Party_Leave", partner.CharName);
        }

        public void OnUpdate()
        {
            Refresh();
        }

        /// <summary>
        /// The last member left, so the party was broken up.
        /// </summary>
        public void OnFinal()
        {
            Refresh();
            NUI.SystemMessage.Notify("Party_Final");
        }

        /// <summary>
        /// Auto matching made a party; pending invitations were dropped with it.
        /// </summary>
        public void OnAutoParty()
        {
            Refresh();
            PartyPanel.MarkNew();
        }

        public void OnOnline(string charName, ulong charNo)
        {
            Refresh();
            NUI.SystemMessage.Notify("Party_Online", charName);
        }

        public void OnOffline(string charName, ulong charNo)
        {
            Refresh();
            NUI.SystemMessage.Notify("Party_Offline", charName);
        }

        public void OnPartyAwayPopupClose()
        {
            NObject.NField.NControl.PartyChannelAwayPopup.Close();
        }

        /// <summary>
        /// The channel went away after accepting; the away popup it came from is closed.
        /// </summary>
        public void OnAcceptAway()
        {
            NObject.NField.NControl.PartyChannelAwayPopup.Close();
        }

        /// <summary>
        /// The reply has shown its message; the panel and the popup show the new auto-join state.
        /// </summary>
        public void OnAutomaticJoin(bool auto)
        {
            Refresh();
        }
    }
}
