using System.Collections.Generic;
using Logic.NFeature;
using ChatData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatType = NGameObject.NControl.NChat.Type;
using EPopupType = NGameObject.NControl.NUserList.UserListPopup.EPopupType;
using NUI = NGameProcess.NField.NFunction.NUI;
using Chat = NGameProcess.NField.NFunction.NChat.Chat;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives the user's own events in the field. The replies have already changed the user;
    /// these methods bring the main interface, the open windows, the chat and the system messages
    /// in step.
    /// </summary>
    internal class GameUser : Logic.NEvent.IGameUser
    {
        public GameUser()
        {
        }

        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static NGameObject.NControl.MainInterface MainInterfaceControl()
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.MainInterface)
                return null;
            return field.MainInterface.Control;
        }

        #region 조작

        /// <summary>
        /// The player's own request to switch auto play: the auto button follows it at once.
        /// </summary>
        public void OnEnableControl(bool enable)
        {
            NGameObject.NControl.MainInterface control = MainInterfaceControl();
            if (null == control)
                return;

            control.ControlContainer.AutoHuntButton.SetState(enable, true);
            control.ControlContainer.SetAutoHuntRemainTime(enable);
        }

        /// <summary>
        /// The server switched an agent's auto play; only the player's own shows on the main
        /// interface, and a stop also ends the quest navigation it drove.
        /// </summary>
        public void OnEnableControl(IAgent agent, bool enable, bool restore)
        {
            if (Logic.Static.Entity.User != agent)
                return;

            NGameObject.NObject.Field field = Field();
            if (false == enable && null != field && field.QuestNavigation.IsPlaying)
                field.QuestNavigation.Stop();

            OnEnableControl(enable);
        }

        public void CloseAutoPlayPopup()
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.AutoPlayPopup)
                return;

            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AutoPlayPopup>.Unload(field.AutoPlayPopup);
            field.AutoPlayPopup = null;
        }

        #endregion

        #region 채널

        /// <summary>
        /// The channel list the map's channel button asked for: the channel window opens with it,
        /// or an open one is drawn again.
        /// </summary>
        public void OnRefreshChannelList(GameServer.Group group)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            if (null != field.SelectChannel)
                NFunction.SelectChannel.Build(group);
            else
                NFunction.SelectChannel.Open(group);
        }

        /// <summary>
        /// The move to another channel is done and the user joined it again: the channel window
        /// closes, the player stands again where the server keeps it (which opens the world to
        /// the new channel), and the views of the channel are drawn anew.
        /// </summary>
        public void OnChannelAway()
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            if (null != field.SelectChannel)
            {
                NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SelectChannel>.Unload(field.SelectChannel);
                field.SelectChannel = null;
            }

            field.PC.ActionNew.LastUpdateTick = Logic.Static.Entity.ServerTick;
            Logic.NFeature.NProperty.Player.TLastPosition lastPosition = Logic.Static.Entity.User.Property.Player.LastPosition;
            field.WarpLoader.Load(lastPosition.WorldFlyweight, lastPosition.TerrainIndex, lastPosition.TerrainOffset, lastPosition.Direction, false, true);

            NFunction.Quest.SetRefreshFlags();
            NFunction.RoadMap.RefreshChannel();
            NFunction.WorldMap.RefreshChannel();
            NUI.MainInterface.RefreshChannel();
            NUI.NMainInterface.PartyPanel.UpdatePanel();
        }

        /// <summary>
        /// The locations of friends or guild members for the field map's tab; the focused point
        /// lists those standing in it.
        /// </summary>
        public void OnReadLocation(List<LocationView> dicLocation)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.FieldMap)
                return;

            field.FieldMap.ListLocation = dicLocation;
            if (null != field.FieldMap.Control && null != field.FieldMap.FocusPoint)
                field.FieldMap.DicStrategy[field.FieldMap.Tab].TouchPoint(field.FieldMap.FocusPoint);
        }

        #endregion

        #region 채팅

        private static void AddChat(ChatType type, ulong charNo, uint agentHandle, string name, string message)
        {
            ChatData chatData = new ChatData();
            chatData.Type = type;
            chatData.CharNo = charNo;
            chatData.AgentHandle = agentHandle;
            chatData.Name = name;
            chatData.Msg = message;
            AddChat(chatData);
        }

        /// <summary>
        /// Keeps the message; one from somebody else marks the chat button new.
        /// </summary>
        private static void AddChat(ChatData chatData)
        {
            Chat.Add(chatData);
            if (chatData.CharNo != Logic.Static.Entity.User.Property.Player.CharNo)
                Chat.NewChatActive(true, chatData.Type);
        }

        /// <summary>
        /// A message said aloud: it goes to the chat and over the speaker's head for the time its
        /// job gives a balloon.
        /// </summary>
        public void ReceiveChatMessage(IAgent agent, ulong agentCharNo, string message)
        {
            AddChat(ChatType.General, agentCharNo, agent.Handle, agent.Property.Player.CharName, message);

            NGameObject.NObject.NField.Agent objectAgent = agent.Pair as NGameObject.NObject.NField.Agent;
            if (null == objectAgent)
                return;

            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = agent.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            Chat.ShowBubble(objectAgent, message, jobFlyweight.ChatShowTime.Value / 1000);
        }

        public void ReceiveChatPartyMessage(ulong charNo, uint agentHandle, string name, string message)
        {
            AddChat(ChatType.Party, charNo, agentHandle, name, message);
        }

        /// <summary>
        /// A whisper, received or sent by the player (recvCharName names whom it went to).
        /// </summary>
        public void ReceiveChatWhisperMessage(ulong senderCharNo, string senderName, string message, string recvCharName)
        {
            ChatData chatData = new ChatData();
            chatData.Type = ChatType.Whisper;
            chatData.CharNo = senderCharNo;
            chatData.Name = senderName;
            chatData.Msg = message;
            chatData.Whisper.IsWhisperMessage = true;
            chatData.Whisper.ToName = recvCharName;
            AddChat(chatData);
        }

        public void ReceiveChatGuildMessage(ulong senderCharNo, string senderName, string message)
        {
            AddChat(ChatType.Guild, senderCharNo, 0, senderName, message);
        }

        /// <summary>
        /// A megaphone: kept in the general tab marked as a megaphone of its channel (empty for
        /// the player's own channel), with the item it shows.
        /// </summary>
        private static void AddMegaphone(ulong charNo, string charName, string message, string channel, Item showItem)
        {
            ChatData chatData = new ChatData();
            chatData.Type = ChatType.General;
            chatData.CharNo = charNo;
            chatData.Name = charName;
            chatData.Msg = message;
            chatData.Megaphone.Use = true;
            chatData.Megaphone.Channel = channel;
            chatData.ShowItem = showItem;
            AddChat(chatData);
        }

        public void ReceiveMegaphoneMessage(IAgent agent, ulong agentCharNo, string charName, List<string> messageList, int itemIndex)
        {
            AddMegaphone(agentCharNo, charName, string.Join(" ", messageList), string.Empty, null);
        }

        public void ReceiveMegaphoneNomalMessage(IAgent agent, ulong agentCharNo, string charName, string message, int itemIndex)
        {
            AddMegaphone(agentCharNo, charName, message, string.Empty, null);
        }

        public void ReceiveMegaphoneHightMessage(IAgent agent, ulong agentCharNo, string charName, string message, int itemIndex, ushort channelIndex)
        {
            AddMegaphone(agentCharNo, charName, message, channelIndex.ToString(), null);
        }

        public void ReceiveMegaphoneMultiLineMessage(IAgent agent, ulong agentCharNo, string charName, List<string> messageList, int itemIndex)
        {
            AddMegaphone(agentCharNo, charName, string.Join("\n", messageList), string.Empty, null);
        }

        public void ReceiveMegaphoneItemMessage(IAgent agent, ulong agentCharNo, string charName, string message, int itemIndex, Item showItem)
        {
            AddMegaphone(agentCharNo, charName, message, string.Empty, showItem);
        }

        public void ReceiveMegaphoneMessage(ulong agentCharNo, string charName, List<string> messageList, int itemIndex)
        {
            AddMegaphone(agentCharNo, charName, string.Join(" ", messageList), string.Empty, null);
        }

        public void ReceiveMegaphoneNomalMessage(ulong agentCharNo, string charName, string message, int itemIndex)
        {
            AddMegaphone(agentCharNo, charName, message, string.Empty, null);
        }

        public void ReceiveMegaphoneHightMessage(ulong agentCharNo, string charName, string message, int itemIndex, ushort channelIndex)
        {
            AddMegaphone(agentCharNo, charName, message, channelIndex.ToString(), null);
        }

        public void ReceiveMegaphoneMultiLineMessage(ulong agentCharNo, string charName, List<string> messageList, int itemIndex)
        {
            AddMegaphone(agentCharNo, charName, string.Join("\n", messageList), string.Empty, null);
        }

        public void ReceiveMegaphoneItemMessage(ulong agentCharNo, string charName, string message, int itemIndex, Item showItem)
        {
            AddMegaphone(agentCharNo, charName, message, string.Empty, showItem);
        }

        #endregion

        #region 알림

        public void OnNotify(string languageCode)
        {
            NUI.SystemMessage.Notify(languageCode);
        }

        /// <summary>
        /// Somebody used a golden apple: the notice names them and the item, after the notice
        /// delay when asked.
        /// </summary>
        public void OnGoldAppleNoitce(string languageCode, string charName, int itemIndex, bool isDelay)
        {
            string itemName = string.Empty;
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            if (null != itemFlyweight)
            {
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight pair = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);
            }

            if (isDelay)
                NUI.SystemMessage.Notify(languageCode, charName, itemName, Logic.NConfig.Static.NLogic.GoldApple.OneGeneralStartDelay / 1000);
            else
                NUI.SystemMessage.Notify(languageCode, charName, itemName);
        }

        /// <summary>
        /// The attendance support menu is marked while an attendance waits.
        /// </summary>
        public void OnAttendanceNotify(bool isShowNotify, System.DateTime lastAttendanceDate)
        {
            NGameObject.NControl.MainInterface control = MainInterfaceControl();
            if (null == control)
                return;

            control.Support.AttendantNormal.NewMark.SetActive(isShowNotify);
            control.Support.NewMark.SetActive(isShowNotify);
        }

        /// <summary>
        /// A pet picked something up: the chat tells what.
        /// </summary>
        public void OnPetActionNotify(int type, ushort dataIndex, string itemName)
        {
            Chat.AddSystem(itemName);
        }

        #endregion

        #region 외형, 튜토리얼

        /// <summary>
        /// The new look bought in the beauty shop is put on the player, and the shop shows its
        /// success.
        /// </summary>
        public void OnCustomizeShape(ushort bodyIndex, ushort earIndex, ushort faceIndex, ushort hairIndex, ushort hairColorIndex, ushort lensColorIndex)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            NCreature.Character.UpdateCreatureResource(field.PC.Creature, field.PC.LogicAgent);
            if (null != field.BeautyShop)
                NFunction.BeautyShop.OpenSuccessPopup();
        }

        public void OnEnterBeautyShopAck(bool success)
        {
            NGameObject.NObject.Field field = Field();
            if (false == success && null != field)
                NFunction.BeautyShop.CloseEnterPopup();
        }

        /// <summary>
        /// The running tutorial step takes the skip.
        /// </summary>
        public void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.TutorialManager || null == field.TutorialManager.State)
                return;

            field.TutorialManager.State.OnSkipTutorial(flyweight);
        }

        /// <summary>
        /// The entry popup waits no longer; a refused start closes it, an accepted one runs.
        /// </summary>
        public void OnStartSystemTutorial(short index, bool success)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            if (null != field.SystemTutorialEntryPopup)
                field.SystemTutorialEntryPopup.Pending = false;
            if (false == success)
                NFunction.SystemTutorialEntryPopup.Close();
            NFunction.SystemTutorial.OnStart(index, success);
        }

        #endregion

        #region 펫

        public void OnHpPotionUseRate(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight)
        {
            NFunction.Pet.ResetPetDeckSlot();
        }

        public void OnMpPotionUseRate(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight)
        {
            NFunction.Pet.ResetPetDeckSlot();
        }

        public void OnSetPetDeckBuffSkill(byte slotIndex, ushort skillIndex)
        {
            NFunction.Pet.ResetPetDeckSlot(slotIndex);
        }

        public void OnSetPetDeckBuffSetSkill(byte slotIndex, ushort skillIndex)
        {
            NFunction.Pet.ResetPetDeckSlot(slotIndex);
        }

        public void OnSetPetDeckBuffItem(byte slotIndex, ushort itemIndex)
        {
            NFunction.Pet.ResetPetDeckSlot(slotIndex);
        }

        public void OnSetPetDeckFeverBuff(bool enable)
        {
            NFunction.Pet.ResetPetDeckSlot();
        }

        #endregion

        #region 아이템, 스킬

        /// <summary>
        /// The teleport item's cool time from the server's ticks, counted on the client's clock;
        /// a cancel ends it.
        /// </summary>
        public void OnUpdateItemTeleport(ushort itemIndex, bool cancel, ulong startTick, ulong endTick)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            if (cancel)
            {
                field.ItemCoolTIme.Cancel(itemIndex);
                return;
            }

            ulong serverTick = Logic.Static.Entity.ServerTick;
            int now = System.Environment.TickCount;
            int passed = (serverTick > startTick) ? (int)(serverTick - startTick) : 0;
            int remain = (endTick > serverTick) ? (int)(endTick - serverTick) : 0;
            field.ItemCoolTIme.Regist(itemIndex, new NGameObject.NObject.NField.CoolTime.Info(now - passed, now + remain));
        }

        /// <summary>
        /// The skill menu shows the layer with its new points.
        /// </summary>
        public void OnUpdateSkillPoint(int layerIndex, int point)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.SkillMenu)
                return;

            NFunction.Skill.ChangeTab(layerIndex, NHandler.NControl.NSkillMenu.TouchTab.Type.Skill, null);
        }

        public void OnDecreaseIndividualCooltime(ushort skillIndex, int decreaseTimeLength)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            field.SkillCoolTime.DecreaseEndTick(skillIndex, decreaseTimeLength);
        }

        /// <summary>
        /// A lasting skill ended: the cool time it kept waiting starts now.
        /// </summary>
        public void OnRegistKeepSkillCooltime(ushort skillIndex)
        {
            NGameObject.NObject.Field field = Field();
            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight;
            if (null == field || false == field.SkillCoolTime.KeepSkillTree.TryGetValue(skillIndex, out flyweight))
                return;

            int start = System.Environment.TickCount;
            field.SkillCoolTime.Regist(flyweight.Index, new NGameObject.NObject.NField.CoolTime.Info(start, start + flyweight.Active.Cooltime.IndividualTimeLength));
            field.SkillCoolTime.RemoveKeepSkill(skillIndex);
        }

        #endregion

        #region 친구 따라가기, 유저 검색

        private static NGameObject.NControl.NUserList.UserListPopup UserListPopup()
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.UserList || null == field.UserList.Control)
                return null;
            return field.UserList.Control.UserListSet.UserListPopup;
        }

        /// <summary>
        /// The follow list of friends (or of the party leader) with the tickets left.
        /// </summary>
        public void OnOpenFriendFollow(int remainTicket, int initRemainMin)
        {
            NGameObject.NControl.NUserList.UserListPopup popup = UserListPopup();
            if (null == popup)
                return;

            popup.Open(Logic.Static.Entity.User.Property.Player.CallPartyFollow ? EPopupType.PartyLeaderFollow : EPopupType.FriendFollow, string.Empty);
            popup.FriendFollow.TextFollowCount.SetText(remainTicket.ToString());
            popup.FriendFollow.TextInitRemainTime.SetText(initRemainMin.ToString());
        }

        /// <summary>
        /// A refused follow shows why; one in this channel has arrived, one to another channel
        /// waits for the move (OnFriendFollowAway).
        /// </summary>
        public void OnFriendFollowResult(bool channelAway, uint errorCode)
        {
            NGameObject.NControl.NUserList.UserListPopup popup = UserListPopup();
            if (null != popup)
                popup.Close(EPopupType.FriendFollowConfirm);

            if (0 != errorCode || false == channelAway)
                NGameObject.NObject.NField.NControl.FriendFollowResult.Open(errorCode);
        }

        public void OnFriendFollowAway()
        {
            OnChannelAway();
            NGameObject.NObject.NField.NControl.FriendFollowResult.Open(0);
        }

        /// <summary>
        /// The server's word on a follow that ended later (its result code).
        /// </summary>
        public void OnFriendFollowAlarm(uint type)
        {
            NGameObject.NObject.NField.NControl.FriendFollowResult.Open(type);
        }

        /// <summary>
        /// A nickname search found nobody: the window it was asked from says so.
        /// </summary>
        public void OnUserSearchResult(bool success)
        {
            if (success)
                return;

            NGameObject.NControl.NUserList.UserListPopup popup = UserListPopup();
            if (null != popup)
            {
                popup.Close(EPopupType.UserSearch);
                popup.Open(EPopupType.UserSearchFail, string.Empty);
                return;
            }

            NGameObject.NObject.Field field = Field();
            if (null != field && null != field.Chat && null != field.Chat.Control)
            {
                field.Chat.Control.UserSearch.Close();
                field.Chat.Control.UserSearchFail.Open();
            }
        }

        /// <summary>
        /// The user found by the search: name, level, job, guild and the world it is in, and the
        /// invitations the user takes.
        /// </summary>
        public void OnCompleteUserSearchView(Logic.NConfig.NickNameSearchUserView.Info info)
        {
            View view = info.view;
            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = view.jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(jobFlyweight.JobName.Value);
            string level = view.levelFlyweight.Level.Index.Value.ToString();
            // Online users show the world they are in; offline ones none.
            string connection = string.Empty;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight = (0 != view.worldIndex) ? Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(view.worldIndex) : null;
            if (null != worldFlyweight)
                connection = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage((worldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight).WorldName);

            NGameObject.NControl.NUserList.UserListPopup popup = UserListPopup();
            if (null != popup)
            {
                NGameObject.NControl.NUserList.NPopup.UserSearchSuccess success = popup.UserSearchSuccess;
                popup.Close(EPopupType.UserSearch);
                success.SelectUserData.CharNo = view.charNo;
                success.SelectUserData.Handle = view.handle;
                success.SelectUserData.CharName = view.charName;
                success.TextName.SetText(view.charName);
                success.TextLevel.SetText(level);
                success.TextJop.SetText(jobName);
                success.TextGuild.SetText(view.guildName);
                success.TextConnection.SetText(connection);
                if (view.inviteParty) success.InvitePartyEnable(); else success.InvitePartyDisable("UserSearch_InvitePartyDisable");
                if (view.requestFriend) success.InviteFriendEnable(); else success.InviteFriendDisable("UserSearch_InviteFriendDisable");
                if (view.inviteGuild) success.InviteGuildEnable(); else success.InviteGuildDisable("UserSearch_InviteGuildDisable");
                popup.Open(EPopupType.UserSearchSuccess, view.charName);
                return;
            }

            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.Chat || null == field.Chat.Control)
                return;

            NGameObject.NControl.NChat.UserSearchSuccess chatSuccess = field.Chat.Control.UserSearchSuccess;
            field.Chat.Control.UserSearch.Close();
            chatSuccess.SelectUserData.CharNo = view.charNo;
            chatSuccess.SelectUserData.Handle = view.handle;
            chatSuccess.SelectUserData.CharName = view.charName;
            chatSuccess.TextName.SetText(view.charName);
            chatSuccess.TextLevel.SetText(level);
            chatSuccess.TextJop.SetText(jobName);
            chatSuccess.TextGuild.SetText(view.guildName);
            chatSuccess.TextConnection.SetText(connection);
            if (view.inviteParty) chatSuccess.InvitePartyEnable(); else chatSuccess.InvitePartyDisable("UserSearch_InvitePartyDisable");
            if (view.requestFriend) chatSuccess.InviteFriendEnable(); else chatSuccess.InviteFriendDisable("UserSearch_InviteFriendDisable");
            if (view.inviteGuild) chatSuccess.InviteGuildEnable(); else chatSuccess.InviteGuildDisable("UserSearch_InviteGuildDisable");
            chatSuccess.Open();
        }

        #endregion

        #region 계정, 설정

        /// <summary>
        /// The account left the game (its drop-out went through): as a logout, back to the title.
        /// </summary>
        public void OnDropout()
        {
            NGameObject.NObject.Field field = Field();
            if (null != field.NewOption)
            {
                NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
                field.NewOption = null;
            }
            NGameObject.NToy.Static.Instance.Facade.Logout();

            Logic.Static.Entity.Session.Reconnectable = false;
            Logic.NPerform.Disconnect disconnect = new Logic.NPerform.Disconnect();
            disconnect.Execute();
            NGameObject.NObject.Static.Instance.Global.Config.IsConnect = NGameObject.NObject.NStatic.Config.EConnectState.Disconnect;

            field.World.Close();
            NGameProcess.NTitle.Facade.Start();
            NBase.NProcess.Updater.UpdateNewScene();
        }

        /// <summary>
        /// A community setting the server took: the option window's tab shows it (1 blocked,
        /// 0 allowed).
        /// </summary>
        public void OnSetupCharacter(Logic.NFeature.NProperty.Setup.EFlag.Enum type, bool value)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.NewOption || null == field.NewOption.Control)
                return;

            NGameObject.NControl.NNewOption.Community.Tab tab;
            if (field.NewOption.Control.Community.TabTree.TryGetValue(type, out tab))
                tab.ButtonSet.Change(value ? 1 : 0);
        }

        /// <summary>
        /// The blessing changed: an open stat window is drawn again with it.
        /// </summary>
        public void OnUpdateBlessing(bool changeGrade)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field || null == field.Stat)
                return;

            NFunction.Stat.Close();
            NFunction.Stat.Open();
        }

        public void OnUpdateAccountLimiter(Logic.NFeature.NProperty.AccountLimiter.EType type, int index)
        {
            NGameObject.NObject.Field field = Field();
            if (null == field)
                return;

            if (Logic.NFeature.NProperty.AccountLimiter.EType.ringEvent == type || Logic.NFeature.NProperty.AccountLimiter.EType.ringEventItem == type)
                field.DutyRing.Update();
            else
                NGameProcess.NStatic.NFunction.EventPackage.Update();
        }

        /// <summary>
        /// The cheer-up reward was taken: its popup closes and the event packages are drawn again.
        /// </summary>
        public void OnCheerupReward()
        {
            NGameObject.NObject.Field field = Field();
            if (null != field && null != field.CheerupPackagePopup)
                NFunction.CheerupPackagePopup.Close();
            NGameProcess.NStatic.NFunction.EventPackage.Update();
        }

        /// <summary>
        /// The free stamina was used (or refused, the server's message already shown): the stamina
        /// popup shows the stamina now.
        /// </summary>
        public void OnFreeUseStamina(int beforeStamina, int afterStamina)
        {
            NGameObject.NObject.Field field = Field();
            if (null != field && null != field.StaminaPopup && null != field.StaminaPopup.Control)
                field.StaminaPopup.Control.Reflash();
        }

        public void OnFreeUseStaminaFail(uint errorCode)
        {
            OnFreeUseStamina(0, 0);
        }

        #endregion
    }
}
