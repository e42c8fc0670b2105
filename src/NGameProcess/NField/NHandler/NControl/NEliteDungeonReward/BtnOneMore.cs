/*
 * Opens the one-more popup on the reward screen and writes the configured one-more card cost into
 * its cost text, widened to long for SetText.
 */
using UnityEngine;

using UIBase.NComponent;


namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonReward
{
	public class BtnOneMore : NBase.NObject.IHandler
	{
		public BtnOneMore() {}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.EliteDungeonReward.Control.OneMorePopup.gameObject.SetActive(true);
			int cost = Logic.NConfig.Static.NLogic.Cost.EliteDungeonOneMoreCard;
			field.EliteDungeonReward.Control.OneMorePopup.TextCost.SetText((long)cost);
		}
	}
}
