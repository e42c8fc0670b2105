/*
 * Sends the reward card choice that was fixed at construction, at most once for each cycle of the
 * shared rewardSelect flag.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonReward
{
	public class BtnCard : NBase.NObject.IHandler
	{
		private uint selectIndex;

		public BtnCard(uint selectIndex)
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
			// The flag is set before sending, so further taps on any card are dropped. BtnReturn
			// clears it.
			world.rewardSelect = true;
			Logic.NPerform.NGame.NElite.CQ_SelectReward.Send(selectIndex);
		}
	}
}
