/*
 * Sends a mini view request for the character number in the shared UI temp key, which must hold a
 * boxed ulong.
 */
using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class SearchPCRank : NBase.NObject.IHandler
	{
		public SearchPCRank()
		{
		}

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
			ulong num = (ulong)UIBase.NComponent.Static.Instance.Temp.Key;
			QA_UserMiniView.Send(num);
		}
	}
}
