using ETab = NGameObject.NControl.NUserList.UserListSet.ETab;

namespace NGameProcess.NField.NFunction.NUserList
{
	/// <summary>
	/// The user list window (nearby players, friends, party, guild): switching tabs, selecting a
	/// row, and the invites sent from it.
	/// </summary>
	public static class UserList
	{
		private static NGameObject.NControl.UserList GetControl()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.UserList)
				return null;
			return field.UserList.Control;
		}

		/// <summary>
		/// Empties the list and lets the tab fill it; the selection starts empty.
		/// </summary>
		public static void ChangeTab(ETab eTab)
		{
			NGameObject.NControl.UserList control = GetControl();
			if (null == control)
				return;

			ITab tab = Static.Instance.GetTab(eTab);
			if (null == tab)
				return;

			control.UserListSet.Clean();
			tab.ChangeTab();
			control.UserListSet.SetTab(eTab);
		}

		/// <summary>
		/// The players around have changed: the nearby tab is drawn again while it is shown.
		/// </summary>
		public static void FieldUserUpdate()
		{
			NGameObject.NControl.UserList control = GetControl();
			if (null == control || ETab.Info != control.UserListSet.eTab)
				return;

			NTab.Info info = Static.Instance.GetTab(ETab.Info) as NTab.Info;
			control.UserListSet.Clean();
			info.ListUpdate();
			control.UserListSet.SetTab(ETab.Info);
		}

		/// <summary>
		/// Adds one player to the nearby tab (the system tutorial's made-up players).
		/// </summary>
		public static void InsertInfoItem(Logic.NFeature.NAgent.User user)
		{
			NGameObject.NControl.UserList control = GetControl();
			if (null == control)
				return;

			var uiListItem = control.UserListSet.UserListGroup.Add(new UIBase.NComponent.NList.ListItem(), false);
			var item = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
			var player = user.Property.Player;
			item.SelectUserData.CharNo = player.CharNo;
			item.SelectUserData.Handle = user.Handle;
			item.SelectUserData.CharName = player.CharName;

			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			item.SetJopSprite(job.UserlistThumbnail.Value);
			item.Connection(true, player.CharName);
			item.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
			item.BtnSelect.SetReturnKey(item);
			item.SelectItem(ETab.Info, false);

			var tabData = item.TabList[(int)ETab.Info] as NGameObject.NControl.NUserList.NUserListItemSet.TabInfo;
			tabData.TextJobName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(job.JobName.Value), false);
			tabData.TextLevel.SetText(user.Property.Battler.Level.ToString(), false);

			int count = control.UserListSet.UserListGroup.ListItem.Count;
			control.UserListSet.TextCounting.SetText(count + "/" + control.UserListSet.MaxUserListCount, false);
		}

		/// <summary>
		/// Selects the row; the others are let go.
		/// </summary>
		public static void SelectItem(NGameObject.NControl.NUserList.UserListItemSet selected)
		{
			NGameObject.NControl.UserList control = GetControl();
			if (null == control || null == selected)
				return;

			ETab eTab = control.UserListSet.eTab;
			foreach (UIBase.NComponent.NList.ListItem listItem in control.UserListSet.UserListGroup.ListItem)
			{
				var item = listItem.Item as NGameObject.NControl.NUserList.UserListItemSet;
				if (null != item)
					item.SelectItem(eTab, item == selected);
			}
			control.UserListSet.SelectedItem(selected.SelectUserData);
			EnableSelectButtons(control.UserListSet, eTab, selected.SelectUserData.CharNo);
		}

		/// <summary>
		/// The open tab's buttons that act on the selected row show enabled (the tabs open with
		/// them disabled): the invites of the nearby tab, the friends tab's party invite and
		/// delete, and the party leader's change and kick of another member.
		/// </summary>
		private static void EnableSelectButtons(NGameObject.NControl.NUserList.UserListSet set, ETab eTab, ulong charNo)
		{
			switch (eTab)
			{
				case ETab.Info:
					SetButton(set.InfoSet.BtnPartyInvite, set.InfoSet.BtnPartyInviteDisableObject, true);
					SetButton(set.InfoSet.BtnFriendInvite, set.InfoSet.BtnFriendInviteDisableObject, true);
					break;
				case ETab.Friend:
					SetButton(set.FriendSet.BtnPartyInvite, set.FriendSet.BtnPartyInviteDisableObject, true);
					SetButton(set.FriendSet.BtnFriendDelete, set.FriendSet.BtnFriendDeleteDisableObject, true);
					break;
				case ETab.Party:
					Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
					bool lead = null != party && null == party.Leader && charNo != Logic.Static.Entity.User.Property.Player.CharNo;
					SetButton(set.PartySet.BtnChangeLeader, set.PartySet.BtnChangeLeaderDisableObject, lead);
					SetButton(set.PartySet.BtnKick, set.PartySet.BtnKickDisableObject, lead);
					break;
			}
		}

		private static void SetButton(UIBase.NComponent.CUIButton button, UnityEngine.GameObject disableObject, bool enable)
		{
			button.gameObject.SetActive(enable);
			disableObject.SetActive(!enable);
		}

		/// <summary>
		/// Asks which nearby players may join a party.
		/// </summary>
		public static void RequestJoinPossibleUser()
		{
			Logic.NPerform.NGame.NWorld.QA_PartyJoinPossibleUserList.Send();
		}

		public static void FriendInviteSend(ulong charNo)
		{
			Logic.NPerform.NGame.NUser.QA_FriendRequest.Send(charNo);
		}

		public static void GuildInviteSend(ulong charNo)
		{
			Logic.NPerform.NGame.NGuild.QA_RequestInvite.Send(charNo);
		}

		public static void PartyInviteSend(ulong charNo, string charName)
		{
			Logic.NPerform.NGame.NParty.CQ_Invite.Send(charNo, charName);
		}
	}
}
