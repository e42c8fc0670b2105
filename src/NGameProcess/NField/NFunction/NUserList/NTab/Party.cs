/*
 * Builds and maintains the party tab of the user list UI from the local player's party data.
 * ChangeTab fills the list with one row for the local player and one row per partner in the
 * party's UserTree, stopping at the configured party limit. InsertUser rebuilds the local player's
 * row, Insert adds one partner row, and Remove drops the row of a character who is no longer in
 * the party. All of them read the shared list control from the global field object and keep the
 * "count/max" counter text in step with the rows they add or remove.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NUserList;
using NGameObject.NControl.NUserList.NUserListItemSet;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NHandler.NControl.NUserList.NUserListItemSet;

namespace NGameProcess.NField.NFunction.NUserList.NTab
{
	/// <summary>
	/// Tab strategy for the party tab; it has no state of its own and reads everything from the
	/// global user and field objects each time it is called.
	/// </summary>
	public class Party:ITab
	{
		public Party()
		{
		}

		/// <summary>
		/// Writes the counter text before checking for a party, so a player with no party still
		/// sees "0/limit". When there is a party, the local player's row is added first, then the
		/// partner rows.
		/// </summary>
		public override void ChangeTab()
		{
			NGameObject.NControl.UserList userList = NGameObject.NObject.Static.Instance.Field.UserList.Control;

			// The party limit from config becomes the list capacity; the partner loop and Insert
			// both compare against it.
			userList.UserListSet.MaxUserListCount = Logic.NConfig.Static.NLogic.Community.PartyLimit;
			userList.UserListSet.TextCounting.SetText(0+"/"+userList.UserListSet.MaxUserListCount.ToString());

			Logic.NFeature.User user = Logic.Static.Entity.User;

			Logic.NFeature.Party party = user.Property.Player.Party;
			// No party means no rows are added; only the max count and the "0/max" text have
			// changed.
			if (party==null)
			{
				return;
			}

			UserListSet.ETab eTab = UserListSet.ETab.Party;

			// The local player's job table entry supplies both the localized job name and the list
			// thumbnail.
			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight = user.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			string jopName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.JobName.Value);

			// Add creates the row and returns it as a UIListItem; the cast expects the
			// UserListItemSet component that the party tab configures.
			UIListItem uiListItem = userList.UserListSet.UserListGroup.Add(new ListItem());
			UserListItemSet userListItemSet = uiListItem as UserListItemSet;
			userListItemSet.SelectUserData.CharNo = user.Property.Player.CharNo;
			userListItemSet.SelectUserData.Handle = user.Handle;
			userListItemSet.SelectUserData.CharName = user.Property.Player.CharName;
			userListItemSet.SetJopSprite(flyweight.UserlistThumbnail.Value);
			userListItemSet.Connection(true, user.Property.Player.CharName);

			// Each button's return key is the row itself, so the handler can tell which row was
			// pressed.
			userListItemSet.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
			userListItemSet.BtnSelect.SetReturnKey(userListItemSet);

			userListItemSet.SelectItem(eTab, false);
			userListItemSet.BtnOnlineUserInfo.Handler = new OnlineUserInfo();
			userListItemSet.BtnOnlineUserInfo.SetReturnKey(userListItemSet);

			userListItemSet.BtnWhisper.Handler = new Whisper();
			userListItemSet.BtnWhisper.SetReturnKey(userListItemSet);

			// TabList is indexed by the ETab value, so the party slot holds the party-specific
			// view of this row.
			TabParty tabParty = userListItemSet.TabList[(int)eTab] as TabParty;

			// The local player's own row never shows the info or whisper buttons; the disabled
			// placeholders are shown instead.
			userListItemSet.BtnOnlineUserInfo.gameObject.SetActive(false);
			userListItemSet.OfflineUserInfoObject.SetActive(true);

			userListItemSet.BtnWhisper.gameObject.SetActive(false);
			userListItemSet.WhisperDisableObject.SetActive(true);

			// A null Leader marks the local player as leader; a partner is only marked when its
			// key matches Leader.Handle.
			bool isLeader = false;
			if (party.Leader == null)
			{
				isLeader = true;
			}
			tabParty.Set(true, isLeader, userListItemSet.TextName, jopName, user.Property.Player.Level.Level.Index.Value.ToString());
			// Partner rows come in the dictionary's enumeration order. The loop stops at the first
			// partner that would exceed the limit, and the remaining partners are skipped.
			foreach (KeyValuePair<uint, Logic.NFeature.Party.Partner> userTreeContent in party.UserTree)
			{
				Logic.NFeature.Party.Partner partner = userTreeContent.Value;

				// Count is the row total after this addition. For example, with a limit of 4 and
				// only the player's row present, partners give 2, 3 and 4, and a fourth partner
				// gives 5, which breaks the loop.
				int count = userList.UserListSet.UserListGroup.ListItem.Count+1;
				if (count>userList.UserListSet.MaxUserListCount)
				{
					break;
				}

				uiListItem = userList.UserListSet.UserListGroup.Add(new ListItem());
				userListItemSet = uiListItem as UserListItemSet;
				userListItemSet.SelectUserData.CharNo = partner.CharNo;
				userListItemSet.SelectUserData.Handle = partner.Handle;
				userListItemSet.SelectUserData.CharName = partner.CharName;

				Logic.NTable.NFlyweight.NCharacter.Job.Flyweight FlyWeight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(partner.JopIndex);
				ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = FlyWeight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;

				userListItemSet.SetJopSprite(job.UserlistThumbnail.Value);
				userListItemSet.Connection(true, partner.CharName);

				userListItemSet.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
				userListItemSet.BtnSelect.SetReturnKey(userListItemSet);

				userListItemSet.SelectItem(eTab, false);

				userListItemSet.BtnOnlineUserInfo.Handler = new OnlineUserInfo();
				userListItemSet.BtnOnlineUserInfo.SetReturnKey(userListItemSet);

				userListItemSet.BtnWhisper.Handler = new Whisper();
				userListItemSet.BtnWhisper.SetReturnKey(userListItemSet);

				tabParty = userListItemSet.TabList[(int)eTab] as TabParty;

				// Online partners get active info and whisper buttons; offline partners get the
				// disabled placeholders and Connection(false).
				if (partner.Online)
				{
					userListItemSet.SetJopSprite(job.UserlistThumbnail.Value);
					userListItemSet.Connection(true, partner.CharName);
					userListItemSet.BtnOnlineUserInfo.gameObject.SetActive(true);
					userListItemSet.OfflineUserInfoObject.SetActive(false);

					userListItemSet.BtnWhisper.gameObject.SetActive(true);
					userListItemSet.WhisperDisableObject.SetActive(false);
				}
				else
				{
					userListItemSet.SetJopSprite(job.UserlistThumbnail.Value);
					userListItemSet.Connection(false, partner.CharName);
					userListItemSet.BtnOnlineUserInfo.gameObject.SetActive(false);
					userListItemSet.OfflineUserInfoObject.SetActive(true);

					userListItemSet.BtnWhisper.gameObject.SetActive(false);
					userListItemSet.WhisperDisableObject.SetActive(true);
				}

				// The job entry is looked up again by JopIndex, this time to get the localized job
				// name for the tab text.
				Logic.NTable.NFlyweight.NCharacter.Job.Flyweight FlyWeight2 = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(partner.JopIndex);
				ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job2 = FlyWeight2.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
				string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(job2.JobName.Value);

				// isLeader is reset for each partner, so a value set for an earlier partner does
				// not carry over.
				isLeader = false;
				if (party.Leader != null)
				{
					if (userTreeContent.Key == party.Leader.Handle)
					{
						isLeader = true;
					}
				}
				// The level is shown as the partner's Level value in string form.
				tabParty.Set(partner.Online, isLeader, userListItemSet.TextName, jobName, partner.Level.ToString());

				// The counter is updated inside the loop, so after a break it still shows the last
				// row that was actually added.
				userList.UserListSet.TextCounting.SetText(count+"/"+userList.UserListSet.MaxUserListCount);
			}
		}

		/// <summary>
		/// Removes the row whose CharNo matches charNo, but only while the party tab is showing and
		/// only if that character is no longer among the party's partners.
		/// </summary>
		public override void Remove(ulong charNo)
		{
			NGameObject.NObject.NField.NControl.UserList userListUI = NGameObject.NObject.Static.Instance.Field.UserList;
			if (userListUI == null)
			{
				return;
			}
			NGameObject.NControl.UserList userList = userListUI.Control;
			// Rows of another tab must not be touched, so nothing happens unless the party tab is
			// active.
			if (userList.UserListSet.eTab != UserListSet.ETab.Party)
			{
				return;
			}

			Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
			if (party==null)
			{
				return;
			}

			// If charNo is still a partner, its row is kept and the counter is not refreshed.
			foreach(KeyValuePair<uint,Logic.NFeature.Party.Partner> partnerPair in party.UserTree)
			{
				Logic.NFeature.Party.Partner partner = partnerPair.Value;

				if (partner.CharNo == charNo)
				{
					return;
				}
			}

			foreach (ListItem listItem in userList.UserListSet.UserListGroup.ListItem)
			{
				UserListItemSet userListItemSet = listItem.Item as UserListItemSet;

				if (userListItemSet.SelectUserData.CharNo == charNo)
				{
					// If the removed row is the current selection, it is deselected and the list's
					// selection state is reset first, so nothing keeps pointing at a destroyed
					// row.
					if (userListItemSet.SelectUserData.CharNo == userList.UserListSet.SelectUserData.CharNo)
					{
						userListItemSet.SelectItem(userList.UserListSet.eTab, false);
						userList.UserListSet.InitSelectedItem();
					}
					UnityEngine.Object.Destroy(userListItemSet.gameObject);
					// The break right after the removal stops the loop from continuing over the
					// list it just changed.
					userList.UserListSet.UserListGroup.ListItem.Remove(listItem);
					break;
				}
			}

			// The counter is recomputed from the remaining rows, even when no row matched.
			int count = userList.UserListSet.UserListGroup.ListItem.Count;
			userList.UserListSet.TextCounting.SetText(count.ToString()+'/'+userList.UserListSet.MaxUserListCount);
		}

		/// <summary>
		/// Replaces the local player's row: any existing row with the player's CharNo is removed,
		/// and a new one is appended at the end of the list.
		/// </summary>
		public void InsertUser()
		{
			Logic.NFeature.User user = Logic.Static.Entity.User;

			Logic.NFeature.Party party = user.Property.Player.Party;
			if (party==null)
			{
				return;
			}

			UserListSet.ETab eTab = UserListSet.ETab.Party;
			NGameObject.NControl.UserList userList = NGameObject.NObject.Static.Instance.Field.UserList.Control;
			// Same removal steps as Remove, including resetting the selection when the removed row
			// was selected.
			foreach (ListItem listItem in userList.UserListSet.UserListGroup.ListItem)
			{
				NGameObject.NControl.NUserList.UserListItemSet userListItemSet = listItem.Item as NGameObject.NControl.NUserList.UserListItemSet;
				if (userListItemSet.SelectUserData.CharNo == user.Property.Player.CharNo)
				{
					if (userListItemSet.SelectUserData.CharNo == userList.UserListSet.SelectUserData.CharNo)
					{
						userListItemSet.SelectItem(userList.UserListSet.eTab, false);
						userList.UserListSet.InitSelectedItem();
					}
					UnityEngine.Object.Destroy(userListItemSet.gameObject);
					userList.UserListSet.UserListGroup.ListItem.Remove(listItem);
					break;
				}
			}

			// Unlike Insert, this path does not check the party limit before adding the row.
			UIListItem uiListItem = userList.UserListSet.UserListGroup.Add(new ListItem());
			NGameObject.NControl.NUserList.UserListItemSet userListItemSet2 = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
			userListItemSet2.SelectUserData.CharNo = user.Property.Player.CharNo;
			userListItemSet2.SelectUserData.Handle = user.Handle;
			userListItemSet2.SelectUserData.CharName = user.Property.Player.CharName;
			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = user.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(job.JobName.Value);

			userListItemSet2.SetJopSprite(job.UserlistThumbnail.Value);
			userListItemSet2.Connection(true, user.Property.Player.CharName);

			userListItemSet2.BtnSelect.Handler = new Select();
			userListItemSet2.BtnSelect.SetReturnKey(userListItemSet2);

			userListItemSet2.SelectItem(eTab, false);
			userListItemSet2.BtnOnlineUserInfo.Handler = new OnlineUserInfo();
			userListItemSet2.BtnOnlineUserInfo.SetReturnKey(userListItemSet2);

			userListItemSet2.BtnWhisper.Handler = new Whisper();
			userListItemSet2.BtnWhisper.SetReturnKey(userListItemSet2);

			TabParty tabParty = userListItemSet2.TabList[(int)eTab] as TabParty;

			// Here both the buttons and their disabled placeholders are set inactive, unlike in
			// ChangeTab.
			userListItemSet2.BtnOnlineUserInfo.gameObject.SetActive(false);
			userListItemSet2.OfflineUserInfoObject.SetActive(false);

			userListItemSet2.BtnWhisper.gameObject.SetActive(false);
			userListItemSet2.WhisperDisableObject.SetActive(false);

			// Leader follows the same rule as in ChangeTab: with no Leader set, the local player
			// is shown as leader.
			bool isLeader = false;
			if (party.Leader==null)
			{
				isLeader = true;
			}
			tabParty.Set(true, isLeader, userListItemSet2.TextName, jobName, user.Property.Player.Level.Level.Index.Value.ToString());
		}

		/// <summary>
		/// Adds one partner row. A CharNo that is already listed, or a row that would exceed
		/// MaxUserListCount, leaves the list unchanged.
		/// </summary>
		public void Insert(Logic.NFeature.Party.Partner partner)
		{
			Logic.NFeature.User user = Logic.Static.Entity.User;

			Logic.NFeature.Party party = user.Property.Player.Party;
			if (party==null)
			{
				return;
			}

			UserListSet.ETab eTab = UserListSet.ETab.Party;
			NGameObject.NControl.UserList userList = NGameObject.NObject.Static.Instance.Field.UserList.Control;

			//重複チェック
			foreach (ListItem listItem in userList.UserListSet.UserListGroup.ListItem)
			{
				NGameObject.NControl.NUserList.UserListItemSet existingItemSet = listItem.Item as NGameObject.NControl.NUserList.UserListItemSet;

				// The duplicate check matches on CharNo only.
				if (existingItemSet.SelectUserData.CharNo == partner.CharNo)
				{
					return;
				}
			}

			//件数オーバーチェック
			int count = userList.UserListSet.UserListGroup.ListItem.Count+1;
			// Count includes the new row. With the limit reached (for example 4 rows and a limit
			// of 4, so count 5), the partner is not shown.
			if (count>userList.UserListSet.MaxUserListCount)
			{
				return;
			}

			// The job entry for the partner's JopIndex gives both the thumbnail and the localized
			// job name.
			Logic.NTable.NFlyweight.NCharacter.Job.Flyweight FlyWeight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(partner.JopIndex);
			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = FlyWeight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(job.JobName.Value);

			UIListItem uiListItem = userList.UserListSet.UserListGroup.Add(new ListItem());
			NGameObject.NControl.NUserList.UserListItemSet userListItemSet = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
			userListItemSet.SelectUserData.CharNo = partner.CharNo;
			userListItemSet.SelectUserData.Handle = partner.Handle;
			userListItemSet.SelectUserData.CharName = partner.CharName;
			userListItemSet.SetJopSprite(job.UserlistThumbnail.Value);
			userListItemSet.Connection(true, partner.CharName);

			userListItemSet.BtnSelect.Handler = new Select();
			userListItemSet.BtnSelect.SetReturnKey(userListItemSet);

			userListItemSet.SelectItem(eTab, false);

			userListItemSet.BtnOnlineUserInfo.Handler = new OnlineUserInfo();
			userListItemSet.BtnOnlineUserInfo.SetReturnKey(userListItemSet);

			userListItemSet.BtnWhisper.Handler = new Whisper();
			userListItemSet.BtnWhisper.SetReturnKey(userListItemSet);

			TabParty tabParty = userListItemSet.TabList[(int)eTab] as TabParty;
			// Online state decides which buttons are active, following the same rules as the
			// partner rows in ChangeTab.
			if (partner.Online)
			{
				userListItemSet.SetJopSprite(job.UserlistThumbnail.Value);
				userListItemSet.Connection(true, partner.CharName);
				userListItemSet.BtnOnlineUserInfo.gameObject.SetActive(true);
				userListItemSet.OfflineUserInfoObject.SetActive(false);

				userListItemSet.BtnWhisper.gameObject.SetActive(true);
				userListItemSet.WhisperDisableObject.SetActive(false);
			}
			else
			{
				userListItemSet.SetJopSprite(job.UserlistThumbnail.Value);
				userListItemSet.Connection(false, partner.CharName);
				userListItemSet.BtnOnlineUserInfo.gameObject.SetActive(false);
				userListItemSet.OfflineUserInfoObject.SetActive(true);

				userListItemSet.BtnWhisper.gameObject.SetActive(false);
				userListItemSet.WhisperDisableObject.SetActive(true);
			}

			// Leadership is decided by comparing the partner's Handle with the leader's Handle;
			// with no Leader set, the partner is not marked.
			bool isLeader = false;
			if (party.Leader!=null)
			{
				if (partner.Handle == party.Leader.Handle)
				{
					isLeader = true;
				}
			}
			tabParty.Set(partner.Online, isLeader, userListItemSet.TextName, jobName, partner.Level.ToString());
			// The counter shows count, which was computed before the row was added and equals the
			// new row total.
			userList.UserListSet.TextCounting.SetText(count+"/"+userList.UserListSet.MaxUserListCount);

		}
	}
}
