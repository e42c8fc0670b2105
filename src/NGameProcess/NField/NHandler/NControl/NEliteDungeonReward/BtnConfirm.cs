/*
 * Buys an extra reward card. If the account cash is below the configured one-more cost, the
 * crystal shortage popup opens for that case; otherwise the purchase request is sent.
 */
using UnityEngine;

using UIBase.NComponent;
namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonReward
{
	public class BtnConfirm : NBase.NObject.IHandler
	{
		public BtnConfirm() {}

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
			long totalCash= Logic.Static.Entity.Account.Cash;//유저의 총 가지고 있는 cash
			long itemCash = Logic.NConfig.Static.NLogic.Cost.EliteDungeonOneMoreCard;//유저 다시 구매하기 cash
			// Equal cash is enough: 100 cash against a cost of 100 sends the request.
			if (totalCash < itemCash)
			{
				NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(
					NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.EliteDungeon_OneMoreCard,true);
			}
			else
			{
				Logic.NPerform.NGame.NElite.QA_OneMoreReward.Send();
			}
		}
	}
}
