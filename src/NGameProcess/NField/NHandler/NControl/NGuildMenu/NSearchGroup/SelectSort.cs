/*
 * Changes the sort order of the guild search list and asks the server for the list again. The
 * chosen sort comes from the integer key in the UI Temp slot. The request is refused when the
 * menu's last search request was less than a second ago. Otherwise the sort is changed, the list
 * is cleared, and the new or recommended search is sent.
 */
using System;
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup
{
    public class SelectSort : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            var temp = UIBase.NComponent.Static.Instance.Temp;
            // The pressed tab stores its sort type as the Temp key, which is cast to int and then
            // to EReformSortType.
            NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType reformSortType = (NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType)((int)temp.Key);

            NGameObject.NControl.GuildMenu guild            = NObject.Static.Instance.Field.GuildMenu.Control;
            DateTime                       thisUpdateTime   = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Throttle: with the last request at 10:00:00.4 and now 10:00:01.2, the gap is 0.8
            // seconds, which is under 1, so Guild_Search_Pending is shown and nothing is sent.
            if ((thisUpdateTime - guild.LastSearchRequestTime).TotalSeconds < 1)
            {
                NFunction.NUI.SystemMessage.Notify("Guild_Search_Pending");
                return;
            }

            guild.SearchGroup.ChangeSort(reformSortType);
            // Old results are removed before the request, so the reply fills an empty list.
            guild.SearchGroup.SearchList.RemoveAll();

            switch (reformSortType)
            {
                // None is handled like New: the sort is set to New and the new-guild search is
                // sent.
                case NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType.New :
                case NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType.None :
                guild.SearchGroup.ChangeSort(NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType.New);
                Logic.NPerform.NGame.NGuild.QA_SearchNew.Send();
                break;
                case NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType.Recommend:
                guild.SearchGroup.ChangeSort(NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType.Recommend);
                Logic.NPerform.NGame.NGuild.QA_SearchRecommend.Send();
                break;
            }
        }
    }
}
