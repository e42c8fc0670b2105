/*
 * Switches the guild menu from the info view to the Search view. OnUp is the only input callback
 * that acts. When the search list is not already sorted by ranking, it changes the sort to Ranking
 * and sends a ranking query.
 */
using Swift.Infra;
using UnityEngine;
using NBase;
using NGameProcess.NField.NFunction;
using NGameObject.NObject;
using ESortType = NGameObject.NControl.NGuildMenu.SearchGroup.ESortType;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	//  Class : ChangeToSearch
	//
	///////////////////////////////////////////////////////////////////////////////////////////////
	public class ChangeToSearch : NBase.NObject.IHandler
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Constructor
		///////////////////////////////////////////////////////////////////////////////////////////

		public ChangeToSearch()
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
		    {
		        NGameObject.NControl.GuildMenu guildMenu = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control;

		        // The view switches to Search whatever the current sort is.
		        guildMenu.SetType(NGameObject.NControl.GuildMenu.EType.Search);

		        // When Ranking is already the sort, no query is sent, so returning to Search keeps
		        // the list already shown.
		        if (guildMenu.SearchGroup.SortType != ESortType.Ranking)
		        {
		            guildMenu.SearchGroup.ChangeSort(ESortType.Ranking);
					
					// 랭킹 조회
					Logic.NPerform.NGame.NGuild.QA_SearchRanking.Send();
		        }
		    }
		}
	}
}
