/*
 * Builds and manages the invite list of an expedition wait room, which has a friend tab and a
 * guild tab. Open resets to the friend tab and fills the list. ChangeTab destroys the current rows
 * and refills for the new tab, and Close destroys the rows and hides the popup. Both fill methods
 * keep only other online characters within the current expedition mode's level range whose world,
 * if any, has a MultiField emigrater type. Each kept row gets an invite handler, and the methods
 * then update the count label and the all-invite buttons.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpeditionWaitRoom
		{
			public class InvitePopup : MonoBehaviour
			{
				public enum TabType
				{
					Friend,
					Guild
				}

				#region PROPERTY
				public TabType ETabType { get; private set; }
				public int InviteCount { get; set; }
				#endregion

				public UIBase.NComponent.CUITab Tab;
				public UIBase.NComponent.CUIListNew ListInvite;
				public UIBase.NComponent.CUIText TextCounting;
				public UIBase.NComponent.CUIButton BtnClose;
				public UIBase.NComponent.CUIButton BtnAllInviteEnable;
				public GameObject BtnAllInviteDisable;

				/// <summary>
				/// Tab the popup is showing. It starts as Friend and is reset to Friend on every
				/// Open.
				/// </summary>
				private TabType eTabType = TabType.Friend;
				/// <summary>
				/// Friend limit read from config on each Open; it is the denominator of the friend
				/// count label.
				/// </summary>
				private int maxFriendCount;

				#region PUBLIC METHOD
				/// <summary>
				/// Order matters here. The tab and InviteCount are reset before the list is filled,
				/// and the list is scrolled back and sorted only after rows are added. Open does
				/// not clear existing rows, so an earlier Close or ChangeTab is expected to have
				/// emptied the list.
				/// </summary>
				public void Open()
				{
					gameObject.SetActive(true);

					eTabType = TabType.Friend;
					Tab.Change((int)eTabType);
					InviteCount = 0;

					maxFriendCount = Logic.NConfig.Static.NLogic.Community.FriendsLimit;

					ChangeFriendTab();
					ListInvite.ResetPosition();
					ListInvite.Sort();

					StackBackButton.Push(BtnClose);
				}
				public void Close()
				{
					CleanList();
					gameObject.SetActive(false);
				}
				/// <summary>
				/// Choosing the tab already shown returns early and keeps the current rows.
				/// Otherwise the rows are destroyed before eTabType changes and the new tab's fill
				/// method runs.
				/// </summary>
				public void ChangeTab(TabType tabType)
				{
					if (tabType == eTabType)
						return;

					CleanList();
					eTabType = tabType;
					Tab.Change((int)eTabType);
					InviteCount = 0;

					switch (tabType)
					{
						case TabType.Friend:
							ChangeFriendTab();
							break;
						case TabType.Guild:
							ChangeGuildTab();
							break;
					}

					ListInvite.ResetPosition();
					ListInvite.Sort();
				}
				#endregion

				#region PRIVATE METHOD
				/// <summary>
				/// Destroys the game object of every row, then clears the entries, so the list
				/// keeps no references to destroyed objects.
				/// </summary>
				private void CleanList()
				{
					for (int i = 0; i < ListInvite.ListItem.Count; i++)
					{
						UIBase.NComponent.NList.ListItem item = ListInvite.ListItem[i];
						Destroy(item.Item.gameObject);
					}

					ListInvite.ListItem.Clear();
				}
				/// <summary>
				/// Takes the level bounds from the mode of the expedition being played. Both table
				/// lookups must succeed, because expFlyweight and modedata are used without a null
				/// check.
				/// </summary>
				private void ChangeFriendTab()
				{
					Logic.NFeature.User user = Logic.Static.Entity.User;

					int flyIndex = user.Expedition.PlayingExpeditionFlyIndex;
					Logic.NTable.NDynamic.Expedition expFlyweight = null;
					Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(flyIndex, out expFlyweight);

					int modeIndex = user.Expedition.ModeIndex;
					Logic.NTable.NDynamic.Expedition.ModeData modedata = null;
					expFlyweight.ModeTree.TryGetValue(modeIndex, out modedata);

					int minLevel = modedata.MinLevel;
					int maxLevel = modedata.MaxLevel;

					ulong myCharNo = user.Property.Player.CharNo;
					int totalCount = 0;
					// Skips the player, friends without data, offline friends and anyone outside
					// the inclusive level range. With a range of 30 to 40, for example, levels 30
					// and 40 pass and 41 is skipped.
					foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Friend.Info> keyValue in user.Friend.Tree)
					{
						if (myCharNo == keyValue.Key)
							continue;

						Logic.NFeature.NProperty.Friend.Info friendInfo = keyValue.Value;

						if (null == friendInfo.FriendData)
							continue;
						if (false == friendInfo.FriendData.Online)
							continue;
						if (minLevel > friendInfo.FriendData.Level)
							continue;
						if (maxLevel < friendInfo.FriendData.Level)
							continue;
						// A world index of 0 passes without a lookup. Otherwise the world must
						// exist and its emigrater type must equal "MultiField" exactly.
						if (0 != friendInfo.FriendData.WorldIndex)
						{
							Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(friendInfo.FriendData.WorldIndex);
							if (null == worldFlyweight)
								continue;

							Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.StrategyType type = worldFlyweight.Emigrater.Type;
							if (false == type.Type.Equals("MultiField"))
								continue;
						}

						// Add returns the new row, which is cast to ExpeditionInviteItem. A
						// guildNo of 0 marks a friend row, while guild rows store the guild's
						// number.
						UIBase.NObject.NList.UIListItem item = ListInvite.Add(new UIBase.NComponent.NList.ListItem(), true);
						ExpeditionInviteItem invite = item as ExpeditionInviteItem;
						invite.guildNo = 0;
						invite.charNo = friendInfo.FriendData.CharNo;
						invite.charName = friendInfo.FriendData.Name;

						Logic.NTable.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(friendInfo.FriendData.JobIndex);
						ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;

						invite.JopIcon.SetSprite(job.UserlistThumbnail.Value);
						invite.TextLevel.SetText(friendInfo.FriendData.Level.ToString());
						invite.TextName.SetText(friendInfo.FriendData.Name);
						invite.BtnInviteEnable.gameObject.SetActive(true);
						invite.BtnInviteDisable.SetActive(false);
						// Each row gets its own handler built from the friend's character number
						// and name, and the row is set as the button's return key.
						invite.BtnInviteEnable.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList.BtnInviteFriend(friendInfo.FriendData.CharNo, friendInfo.FriendData.Name);
						invite.BtnInviteEnable.SetReturnKey(invite);
						totalCount++;
					}

					// Shows the listed rows against the friend limit, so 3 eligible friends with a
					// limit of 50 give "3 / 50". Friends filtered out are not counted.
					string counting = string.Format("{0} / {1}", totalCount, maxFriendCount);
					TextCounting.SetText(counting);

					BtnAllInviteEnable.gameObject.SetActive(true);
					BtnAllInviteDisable.SetActive(false);
					// An empty list hides the all-invite button and shows its disabled object
					// instead.
					if (totalCount == 0)
					{
						BtnAllInviteEnable.gameObject.SetActive(false);
						BtnAllInviteDisable.SetActive(true);
					}
				}
				/// <summary>
				/// Applies the same filtering and row setup as the friend tab to the guild's
				/// members. Without a guild it returns right after the list was cleaned, leaving
				/// the list empty and the count label and all-invite buttons as they were.
				/// </summary>
				private void ChangeGuildTab()
				{
					Logic.NFeature.User user = Logic.Static.Entity.User;
					Logic.NFeature.Guild guild = user.Property.Guilder.Guild;
					if (null == guild)
						return;

					int flyIndex = user.Expedition.PlayingExpeditionFlyIndex;
					Logic.NTable.NDynamic.Expedition expFlyweight = null;
					Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(flyIndex, out expFlyweight);

					int modeIndex = user.Expedition.ModeIndex;
					Logic.NTable.NDynamic.Expedition.ModeData modedata = null;
					expFlyweight.ModeTree.TryGetValue(modeIndex, out modedata);

					int minLevel = modedata.MinLevel;
					int maxLevel = modedata.MaxLevel;

					ulong myCharNo = user.Property.Player.CharNo;
					int totalCount = 0;
					foreach (KeyValuePair<ulong, Logic.NFeature.Guild.Guilder> keyValue in guild.GuilderTree)
					{
						Logic.NFeature.Guild.Guilder guilder = keyValue.Value;

						if (myCharNo == guilder.charNo)
							continue;
						if (false == guilder.online)
							continue;
						if (null == guilder.viewData)
							continue;
						// The level comes from viewData, and the same inclusive range applies.
						if (minLevel > guilder.viewData.level.Level.Index.Value)
							continue;
						if (maxLevel < guilder.viewData.level.Level.Index.Value)
							continue;
						if (0 != guilder.viewData.worldIndex)
						{
							Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(guilder.viewData.worldIndex);
							if (null == worldFlyweight)
								continue;

							string type = worldFlyweight.Emigrater.Type.Type;
							if (false == type.Equals("MultiField"))
								continue;
						}

						UIBase.NObject.NList.UIListItem item = ListInvite.Add(new UIBase.NComponent.NList.ListItem(), true);
						ExpeditionInviteItem invite = item as ExpeditionInviteItem;
						invite.guildNo = guild.guildNo;
						invite.charNo = guilder.charNo;
						invite.charName = guilder.viewData.charName;

						ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = (guilder.viewData.job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight);
						invite.JopIcon.SetSprite(job.UserlistThumbnail.Value);
						invite.TextLevel.SetText(guilder.viewData.level.Level.Index.Value.ToString());
						invite.TextName.SetText(guilder.viewData.charName);
						invite.BtnInviteEnable.gameObject.SetActive(true);
						invite.BtnInviteDisable.SetActive(false);
						invite.BtnInviteEnable.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList.BtnInviteGuilder(guild.GuildNo, guilder.charNo, guilder.viewData.charName);
						invite.BtnInviteEnable.SetReturnKey(invite);
						totalCount++;
					}

					// The denominator is the guild's maximum member count.
					string counting = string.Format("{0} / {1}", totalCount, guild.guilderMaxCount);
					TextCounting.SetText(counting);

					BtnAllInviteEnable.gameObject.SetActive(true);
					BtnAllInviteDisable.SetActive(false);
					if (totalCount == 0)
					{
						BtnAllInviteEnable.gameObject.SetActive(false);
						BtnAllInviteDisable.SetActive(true);
					}
				}
				#endregion
			}
		}
	}
}
