/*
 * Sends the pick for an extra reward card using the index fixed at construction. It shares the
 * rewardSelect flag with BtnCard, so only one pick of either kind goes out until the flag is
 * cleared.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonReward
{
	public class BtnOneMoreCard : NBase.NObject.IHandler
	{
		private uint selectIndex;

		public BtnOneMoreCard(uint selectIndex)
		{
			this.selectIndex = selectIndex;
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
			Logic.NFeature.User user = Logic.Static.Entity.User;
			Logic.NFeature.NProperty.World world = user.Property.World;
			if (world.rewardSelect == true)
			{
				return;
			}
			world.rewardSelect = true;
			Logic.NPerform.NGame.NElite.QA_OneMoreRewardSelect.Send(selectIndex);
		}
	}
}
