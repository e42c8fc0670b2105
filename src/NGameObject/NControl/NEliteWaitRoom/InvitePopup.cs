/*
 * Builds a tabbed list of friends or guild members who can be invited to the elite wait room. Open
 * clears old rows and builds the friend tab, and ChangeTab clears and rebuilds for the chosen tab.
 * Each builder keeps only candidates that are not the player, are online, are at or above the
 * elite minimum level and hold a ticket, and are either in world 0 or in a MultiField world. Each
 * kept candidate gets a row with its own invite handler. The builder then sets the counter text
 * and toggles the invite-all button.
 */
using UIBase.NComponent.NList;
using NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList;
using UnityEngine;

namespace NGameObject.NControl.NEliteWaitRoom
{
	public class InvitePopup : MonoBehaviour
	{
		public enum TabType
		{
			Friend = 0,
			Guild,
		}

		public UIBase.NComponent.CUITab Tab;
		public UIBase.NComponent.CUIListNew ListInvite;

		public UIBase.NComponent.CUIText TextCounting;
		public UIBase.NComponent.CUIButton BtnClose;

		public UIBase.NComponent.CUIButton BtnAllInviteEnable;
		public GameObject BtnAllInviteDisable;

		public TabType ETabType { get; private set; }
		/// <summary>
		/// Tab currently shown; ChangeTab compares against it to skip a rebuild.
		/// </summary>
		TabType eTabType;

		/// <summary>
		/// Read from the community friend limit on Open and used as the denominator of the friend
		/// counter.
		/// </summary>
		int maxFriendCount;

		/// <summary>
		/// Reset to zero every time the list is rebuilt.
		/// </summary>
		public int InviteCount { get; set; }

		/// <summary>
		/// Sets the tab and calls ChangeFriendTab directly rather than through ChangeTab. ChangeTab
		/// would return early if the tab were already Friend and leave the list empty after
		/// CleanList.
		/// </summary>
		public void Open()
		{
			this.CleanList();

			{
				this.gameObject.SetActive(true);

				this.eTabType = TabType.Friend;
				this.Tab.Change((int)this.eTabType);

				this.InviteCount = 0;

				maxFriendCount = Logic.NConfig.Static.NLogic.Community.FriendsLimit;

				this.ChangeFriendTab();
			}

			ListInvite.ResetPosition();
			ListInvite.Sort();

			StackBackButton.Push(this.BtnClose);
		}

		public void Close()
		{
			this.CleanList();

			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// Choosing the tab already shown returns without clearing, so the current rows and counter
		/// stay as they are.
		/// </summary>
		public void ChangeTab(TabType tabType)
		{
			if (tabType == this.eTabType)
			{
				return;
			}

			this.CleanList();

			this.eTabType = tabType;
			this.Tab.Change((int)this.eTabType);

			this.InviteCount = 0;

			switch (tabType)
			{
			case TabType.Friend:
				this.ChangeFriendTab();
				break;

			case TabType.Guild:
				this.ChangeGuildTab();
				break;
			}

			ListInvite.ResetPosition();
			ListInvite.Sort();
		}

		/// <summary>
		/// Destroys each row's GameObject before clearing the list. Unity defers Destroy to the end
		/// of the frame, so the objects stay in the scene for this frame but are already dropped
		/// from the list.
		/// </summary>
		void CleanList()
		{
			for (int i = 0; i < this.ListInvite.ListItem.Count; ++i)
			{
				var temp = this.ListInvite.ListItem[i];
				GameObject.Destroy(temp.Item.gameObject);
			}

			this.ListInvite.ListItem.Clear();
		}

		void ChangeFriendTab()
		{
			Logic.NFeature.User user = Logic.Static.Entity.User;

			int eliteLevel = user.Property.Elite.GetEliteFlyweight().MinLevel.Value;
			ulong myCharNo = user.Property.Player.CharNo;
			int count = 0;

			foreach (var iter in user.Friend.Tree)
			{
				if (myCharNo == iter.Key)
				{
					continue;
				}

				Logic.NFeature.NProperty.Friend.Info info = iter.Value;
				if (null == info.FriendData)
				{
					continue;
				}

				if (!info.FriendData.Online)
				{
					continue;
				}

				// Equal levels pass: with a minimum of 50, a level-50 friend is listed and a
				// level-49 friend is skipped.
				if (eliteLevel > info.FriendData.Level)
				{
					continue;
				}

				if (0 >= info.FriendData.EliteTicketCount)
				{
					continue;
				}

				// A friend in world 0 skips the world lookup and stays eligible. Any other world
				// must exist in the table and have the MultiField emigrater type.
				if (0 != info.FriendData.WorldIndex)
				{
					Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldInfo = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(info.FriendData.WorldIndex);

					if(null == worldInfo)
					{
						continue;
					}

					var strategy = worldInfo.Emigrater.Type;

					// 조건 검색
					if (!strategy.Type.Equals("MultiField"))
					{
						continue;
					}
				}

				var uiItem = this.ListInvite.Add(new UIBase.NComponent.NList.ListItem());
				EliteInviteItem eliteInviteItem = uiItem as EliteInviteItem;

				eliteInviteItem.guildNo = 0;	// 길드 초대가 아닌 것
				eliteInviteItem.charNo = info.FriendData.CharNo;
				eliteInviteItem.charName = info.FriendData.Name;

				var flyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(info.FriendData.JobIndex);
				var extensionFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;

				eliteInviteItem.JopIcon.SetSprite(extensionFlyweight.UserlistThumbnail.Value);
				eliteInviteItem.TextLevel.SetText(info.FriendData.Level.ToString());
				eliteInviteItem.TextName.SetText(info.FriendData.Name);

				eliteInviteItem.BtnInviteEnable.gameObject.SetActive(true);
				eliteInviteItem.BtnInviteDisable.SetActive(false);

				eliteInviteItem.BtnInviteEnable.Handler = new BtnInviteFriend(info.FriendData.CharNo, info.FriendData.Name);
				eliteInviteItem.BtnInviteEnable.SetReturnKey(eliteInviteItem);

				++count;
			}

			// 초대 가능한 친구 수
			string strCounting = string.Format("{0} / {1}", count, this.maxFriendCount);
			this.TextCounting.SetText(strCounting);

			// 전원 초대 버튼
			this.BtnAllInviteEnable.gameObject.SetActive(true);
			this.BtnAllInviteDisable.SetActive(false);

			// The counter shows eligible rows over the friend limit; 3 eligible with a limit of
			// 100 reads 3 / 100. With no eligible rows, the invite-all button is replaced by its
			// disabled version.
			if (0 == count)
			{
				this.BtnAllInviteEnable.gameObject.SetActive(false);
				this.BtnAllInviteDisable.SetActive(true);
			}
		}

		void ChangeGuildTab()
		{
			Logic.NFeature.User user = Logic.Static.Entity.User;
			Logic.NFeature.Guild guild = user.Property.Guilder.Guild;

			// With no guild it returns before touching the counter or invite-all buttons, so they
			// keep whatever the previous tab set.
			if (null == guild)
				return;

			int eliteLevel = user.Property.Elite.GetEliteFlyweight().MinLevel.Value;
			ulong myCharNo = user.Property.Player.CharNo;
			int count = 0;

			foreach (var iter in guild.GuilderTree)
			{
				Logic.NFeature.Guild.Guilder info = iter.Value;

				if (myCharNo == info.charNo)
				{
					continue;
				}

				if (false == info.online)
					continue;

				if (null == info.viewData)
				{
					continue;
				}

				if (eliteLevel > info.viewData.level.Level.Index.Value)
				{
					continue;
				}

				if (0 >= info.viewData.eliteTicketCount)
				{
					continue;
				}

				if (0 != info.viewData.worldIndex)
				{
					Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldInfo = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(info.viewData.worldIndex);

					if(null == worldInfo)
					{
						continue;
					}

					string strategy = worldInfo.Emigrater.Type.Type;

					// 조건 검색
					if (!strategy.Equals("MultiField"))
					{
						continue;
					}
				}
				var uiItem = this.ListInvite.Add(new UIBase.NComponent.NList.ListItem());
				EliteInviteItem eliteInviteItem = uiItem as EliteInviteItem;

				eliteInviteItem.guildNo = guild.guildNo;
				eliteInviteItem.charNo = info.charNo;
				eliteInviteItem.charName = info.viewData.charName;

				var extensionFlyweight = info.viewData.job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;

				eliteInviteItem.JopIcon.SetSprite(extensionFlyweight.UserlistThumbnail.Value);
				eliteInviteItem.TextLevel.SetText(info.viewData.level.Level.Index.Value.ToString());
				eliteInviteItem.TextName.SetText(info.viewData.charName);

				eliteInviteItem.BtnInviteEnable.gameObject.SetActive(true);
				eliteInviteItem.BtnInviteDisable.SetActive(false);

				eliteInviteItem.BtnInviteEnable.Handler = new BtnInviteGuilder(guild.GuildNo, info.charNo, info.viewData.charName);
				eliteInviteItem.BtnInviteEnable.SetReturnKey(eliteInviteItem);

				++count;
			}

			// 초대 가능한 길드원 수
			string strCounting = string.Format("{0} / {1}", count, guild.guilderMaxCount);
			this.TextCounting.SetText(strCounting);

			// 전원 초대 버튼
			this.BtnAllInviteEnable.gameObject.SetActive(true);
			this.BtnAllInviteDisable.SetActive(false);

			if (0 == count)
			{
				this.BtnAllInviteEnable.gameObject.SetActive(false);
				this.BtnAllInviteDisable.SetActive(true);
			}
		}
	}
}
