/*
 * Closes the ranking notice popup on release by unloading it through the UI loader, then nulling
 * the field reference so nothing reaches the unloaded object.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NRankingNoticePopup
{
	public class Close : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RankingNoticePopup>.Unload(field.RankingNoticePopup);
			field.RankingNoticePopup = null;
		}
	}
}
