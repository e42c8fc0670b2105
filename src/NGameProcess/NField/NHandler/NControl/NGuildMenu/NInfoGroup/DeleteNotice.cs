/*
 * Starts deleting a guild notice from the notice list. OnUp is the only input callback that acts.
 * It reads the pressed notice item from Temp.Key and opens a delete confirmation popup for that
 * notice's number.
 */
using Swift.Infra;
using UnityEngine;
using NBase;
using UIBase;
using NGameProcess.NField.NFunction;
using NGameObject.NControl.NGuildMenu;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	//  Class : DeleteNotice
	//
	///////////////////////////////////////////////////////////////////////////////////////////////
	public class DeleteNotice : NBase.NObject.IHandler
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Constructor
		///////////////////////////////////////////////////////////////////////////////////////////

		public DeleteNotice()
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
			NoticeListItem noticeListItem = UIBase.NComponent.Static.Instance.Temp.Key as NoticeListItem;

			// Items with no notice behind them are ignored.
			if (noticeListItem.Notice == null)
				return;

			// Only the popup is opened here; the notice number is passed to
			// DeleteNoticePopup.OpenDeleteNoticePopup.
			NGameProcess.NField.NFunction.DeleteNoticePopup.OpenDeleteNoticePopup(noticeListItem.Notice.noticeNo);
		}
	}
}
