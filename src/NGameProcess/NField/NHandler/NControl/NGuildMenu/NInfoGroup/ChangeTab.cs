/*
 * Switches the guild info panel to another tab and shows that tab's data. The tab id comes from
 * Temp.Key, and pressing the tab already active does nothing. The GuildReform content switch
 * selects one of two layouts. The code first hides the widgets of that layout, then shows the
 * widgets the chosen tab uses and refreshes its list. The all-members tabs send offline view
 * requests for members that have no view data yet. The reform notice board either requests notices
 * or redraws the cached list.
 */
using System.Collections.Generic;

using Swift.Infra;

using UnityEngine;
using NBase;
using NGameProcess.NField.NFunction;
using ETab = NGameObject.NControl.NGuildMenu.InfoGroup.ETab;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	//  Class : ChangeTab
	//
	///////////////////////////////////////////////////////////////////////////////////////////////
	public class ChangeTab : NBase.NObject.IHandler
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Constructor
		///////////////////////////////////////////////////////////////////////////////////////////

		public ChangeTab()
		{
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		// Method
		///////////////////////////////////////////////////////////////////////////////////////////

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{

			// Temp.Key must hold a boxed int, because the value is unboxed to int before the cast
			// to ETab; a boxed value of another type throws InvalidCastException.
			ETab tab = (ETab)(int)UIBase.NComponent.Static.Instance.Temp.Key;

			NGameObject.NControl.NGuildMenu.InfoGroup infoGroup = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control.InfoGroup;
			// Returning early on the active tab avoids resending requests and rebuilding the list.
			if (infoGroup.TabType == tab) 
				return;

            // The panel records the new tab before any widgets change.
            infoGroup.ChangeTab(tab);

			bool enableGuildReform = 
				Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);

            if (enableGuildReform)
            {
                // Reform reset: labels, category lines, list frames, lists, notice title and buff
                // panel are hidden, while the background and frame list are shown. Each tab branch
                // below then turns its own parts back on.
                infoGroup.WhisperLabelObj.SetActive(false);
                infoGroup.AdminLabelObj.SetActive(false);
                infoGroup.ReformCategoryLine_AllAdmin.SetActive(false);
                infoGroup.ReformCategoryLine_Join.SetActive(false);

                infoGroup.CategoryLine.SetActive(false);

                infoGroup.ReformGuilderListFrame_AllAdmin.SetActive(false);
                infoGroup.ReformGuilderListFrame_Join.SetActive(false);

                infoGroup.GuilderList.gameObject.SetActive(false);
                infoGroup.NoticeList.gameObject.SetActive(false);
                infoGroup.NoticeTitleDesc.SetActive(false);
                infoGroup.GuildBuff.SetActive(false);

                infoGroup.CategoryBackground.SetActive(true);
                infoGroup.FrameList.SetActive(true);
            }
            else
            {
                // Without the reform, the point and request time labels are hidden; the Online,
                // Overall and Join tabs each show the one they use.
                infoGroup.PointLabelObj.SetActive(false);
                infoGroup.RequestTimeLabelObj.SetActive(false);
            }
	
            if (enableGuildReform)
            {
                if (ETab.ReformOverAll == tab)
                {
                    infoGroup.GuilderList.gameObject.SetActive(true);

                    infoGroup.ReformCategoryLine_AllAdmin.SetActive(true);

                    infoGroup.ReformGuilderListFrame_AllAdmin.SetActive(true);
                    infoGroup.WhisperLabelObj.SetActive(true);

                    //미접속 정보를 볼 길드원들의 정보를 조사하여 요청한다.
                    Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                    // An offline view request is sent only for members whose viewData is null. For
                    // example, with three members and one lacking view data, one request goes out.
                    foreach (KeyValuePair<ulong, Logic.NFeature.Guild.Guilder> pair in guild.GuilderTree)
                    {
                        Logic.NFeature.Guild.Guilder guilder = pair.Value;

                        if (guilder.viewData == null)
                            Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilder.charNo);
                    }
                    // The all-members tab shows offline members, unlike the Online tab.
                    infoGroup.ShowOffline = true;

                    infoGroup.ShowGuilderType = NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.All;
                    NFunction.Guild.RefreshGuilderList();
                }
                else if (ETab.ReformSkill == tab)
                {
                    // The skill tab hides the frame list and category line that the reset left on,
                    // and shows the buff panel.
                    infoGroup.FrameList.SetActive(false);
                    infoGroup.CategoryLine.SetActive(false);
                    infoGroup.GuildBuff.SetActive(true);
                    // Every time this tab opens, the buff page and focused buff both restart at 1.
                    // Init runs before the refresh that uses those values.
                    infoGroup.BuffPage = 1;
                    infoGroup.FocusBuffIndex = 1;

					GuildBuff.InitGuildBuff();
					GuildBuff.RefreshGuildBuff(infoGroup.BuffPage, infoGroup.FocusBuffIndex);
                }
                else if (ETab.ReformNoticeBoard == tab)
                {
                    // The notice board hides the background and frame list that the reset had
                    // shown.
                    infoGroup.NoticeList.gameObject.SetActive(true);
                    infoGroup.NoticeTitleDesc.SetActive(true);
                    infoGroup.CategoryBackground.SetActive(false);
                    infoGroup.FrameList.SetActive(false);

                    // Adds Guild.OnDragFinished to the scroll view's drag-finished event, then
                    // resets the list position.
                    infoGroup.NoticeList.ScrollView.onDragFinished += NGameProcess.NField.NFunction.Guild.OnDragFinished;
                    infoGroup.NoticeList.ResetPosition();

                    Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

                    // Notices not read yet are fetched from the start: long.MaxValue is used
                    // as the starting notice number, and a searching indicator shows until the
                    // reply arrives. Otherwise the cached list is drawn again.
                    if (guild.ReadNoticeType == Logic.NFeature.Guild.Notice.ReadNoticeType.NotRead)
                    {
                        infoGroup.SetNoticeSearching(true);
                        Logic.NPerform.NGame.NGuild.QA_ReadNotice.Send(long.MaxValue);
                    }
                    else
                    {
                        NGameProcess.NField.NFunction.Guild.RefreshNoticeBoardList();
                    }
                }
                else if (ETab.ReformAdmin == tab)
                {
                    // Same widgets as the all-members tab but with the Admin filter. No offline
                    // requests are sent and ShowOffline keeps its last value.
                    infoGroup.GuilderList.gameObject.SetActive(true);

                    infoGroup.ReformCategoryLine_AllAdmin.SetActive(true);

                    infoGroup.ReformGuilderListFrame_AllAdmin.SetActive(true);
                    infoGroup.AdminLabelObj.SetActive(true);

                    infoGroup.ShowGuilderType = NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.Admin;
                    NFunction.Guild.RefreshGuilderList();
                }
                else if (ETab.ReformJoin == tab)
                {
                    // The join tab lists joiners and uses its own category line and frame.
                    infoGroup.GuilderList.gameObject.SetActive(true);

                    infoGroup.ReformCategoryLine_Join.SetActive(true);

                    infoGroup.ReformGuilderListFrame_Join.SetActive(true);
                    NFunction.Guild.RefreshJoinerList();
                }
            }
            else
            {
                // In the older layout every tab shows the category line.
                infoGroup.CategoryLine.SetActive(true);

                // The Online tab shows only online members, so ShowOffline is turned off here.
                if (ETab.Online == tab)
                {
                    infoGroup.PointLabelObj.SetActive(true);

                    infoGroup.ShowGuilderType = NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.Online;
                    infoGroup.ShowOffline = false;
                    NFunction.Guild.RefreshGuilderList();
                }
                else if (ETab.Overall == tab)
                {
                    infoGroup.PointLabelObj.SetActive(true);

                    //미접속 정보를 볼 길드원들의 정보를 조사하여 요청한다.
                    Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                    foreach (KeyValuePair<ulong, Logic.NFeature.Guild.Guilder> pair in guild.GuilderTree)
                    {
                        Logic.NFeature.Guild.Guilder guilder = pair.Value;

                        if (guilder.viewData == null)
                            Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilder.charNo);
                    }
                    infoGroup.ShowOffline = true;

                    infoGroup.ShowGuilderType = NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.All;
                    NFunction.Guild.RefreshGuilderList();
                }
                else if (ETab.Join == tab)
                {
                    // The join tab shows the request time label and lists joiners.
                    infoGroup.RequestTimeLabelObj.SetActive(true);
                    NFunction.Guild.RefreshJoinerList();
                }

            }
		}
	}
}
