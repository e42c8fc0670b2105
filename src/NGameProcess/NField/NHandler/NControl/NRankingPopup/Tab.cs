/*
 * Switches the ranking popup between its overall, friend and guild tabs when a tab is released.
 * The index comes from the shared UI temp key. On every press the tab is set and an open job list
 * is closed. The lists are rebuilt only when the index differs from the ranking state's current
 * search type. Overall rankings come from cached data or a server request, while friend and guild
 * rankings are built from the user's own trees, with requests for any member data still missing.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class Tab : NBase.NObject.IHandler
	{	
		public void		OnDown()			{}
		public void		OnLongDown()		{}
		public void		OnHover()			{}
		public void 	OnUp()
		{
			int index = (int)UIBase.NComponent.Static.Instance.Temp.Key;
			
			NGameObject.NObject.Field		field	= NGameObject.NObject.Static.Instance.Field;
			field.RankingPopup.Control.ranking.SetTab((NGameObject.NControl.NRankingPopup.Ranking.ETab)index);
			
			Logic.NFeature.NProperty.Ranking ranking = Logic.NFeature.NProperty.Ranking.GetRanking();
			Logic.NFeature.NProperty.Ranking.RankingState state = ranking.GetRankingState();
			if (field.RankingPopup.Control.ranking.JobSelectList.isActiveAndEnabled == true)
			{
				field.RankingPopup.Control.ranking.JobSelectList.Disable();
			}
			
			// Pressing the tab that is already active stops here, so its scroll view and job
			// filter are kept.
			if (state.CurrentSearchType != index)
			{
				NGameProcess.NField.NFunction.Ranking.ReSetScrollView();
				
				state.CurrentSearchType = (ushort)index;
				state.CurrentJobType = 0;
				
				if (index == 0)
				{
					field.RankingPopup.Control.ranking.SearchMyRank.Enable();
					field.RankingPopup.Control.ranking.GuildText.Enable();
					
					// The cache is used when the first ScrollNextSearchCount entries for the job
					// filter, just reset to 0, are already held, and the view is filled starting
					// at rank 1. Otherwise the server is asked, but only when the popup allows
					// another request.
					if(NGameProcess.NField.NFunction.Ranking.CheckExistRankData(0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, state.CurrentJobType))
					{
						NGameProcess.NField.NFunction.Ranking.SetRankingList(1, 0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, state.CurrentJobType);
					}
					else if(field.RankingPopup.CanUseRequest())
					{	
						Logic.NPerform.NGame.NRanking.QA_SelectRangeFromIndex.Send((ushort)index, 0, 2, 0);
					}
				}
				else if (index == 1)  // 친구
				{
					field.RankingPopup.Control.ranking.SearchMyRank.Disable();
					field.RankingPopup.Control.ranking.GuildText.Disable();
					
					Logic.NFeature.User user = Logic.Static.Entity.User;
					if( user.Friend == null)
					{
						// Returning here skips ChangeSelectJob, although the search type has
						// already been switched.
						return;
					}
					
					var friendTree = user.Friend.Tree;
					var isCompleteData = true;
					
					// The friend list is rebuilt from scratch. Each friend without data triggers
					// its own mini-view request, and the list is sorted and shown only when every
					// friend had data.
					ranking.FriendRanking.Clear();
					foreach (var info in friendTree)
					{
						var friendInfo = info.Value;
						if (friendInfo.FriendData == null)
						{
							isCompleteData = false;
							Logic.NPerform.NGame.NUser.CN_FriendMiniView.Send();
						}
						else
						{
							Logic.NFeature.NProperty.Ranking.Data data = new Logic.NFeature.NProperty.Ranking.Data(0, friendInfo.FriendData.Name, friendInfo.FriendData.JobIndex, friendInfo.FriendData.Level, null, friendInfo.FriendData.CharNo);
							ranking.AddFriend(friendInfo.FriendData.CharNo, data);
						}
					}
					
					if (isCompleteData == true)
					{
						NGameProcess.NField.NFunction.Ranking.SortFriendData();
						NGameProcess.NField.NFunction.Ranking.SetFriendScrollView(0);
					}
				}
				else if (index == 2)  // 길드
				{
					field.RankingPopup.Control.ranking.SearchMyRank.Disable();
					field.RankingPopup.Control.ranking.GuildText.Enable();
					
					Logic.NFeature.User user = Logic.Static.Entity.User;
					if( user.Property.Guilder.Guild == null)
					{
						return;
					}
					
					var guilderTree = user.Property.Guilder.Guild.GuilderTree;
					var isCompleteData = true;
					
					foreach (var info in guilderTree)
					{
						var guildInfo = info.Value;
						
						if (guildInfo.viewData == null)
						{
							isCompleteData = false;
							// A null placeholder is stored for each guild member whose view data
							// is missing, along with a request for that member's offline view.
							// Sorting and display happen only when no member was missing.
							ranking.AddGuild(guildInfo.charNo, null);
							Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guildInfo.charNo);
						}
						else
						{
							Logic.NFeature.NProperty.Ranking.Data data = new Logic.NFeature.NProperty.Ranking.Data(0,  guildInfo.viewData.charName , guildInfo.viewData.job.Index.Value, guildInfo.viewData.level.Level.Index.Value, null, guildInfo.charNo);
							ranking.AddGuild(guildInfo.charNo, data);
						}
					}
					
					if (isCompleteData == true)
					{
						NGameProcess.NField.NFunction.Ranking.SortGuildData();
						NGameProcess.NField.NFunction.Ranking.SetGuildScrollView(0);
					}
				}
				
				NGameProcess.NField.NFunction.Ranking.ChangeSelectJob();				
			}
		}
	}
}
