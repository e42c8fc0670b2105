/*
 * On release, acts like the LevelReward handler. It sends QA_LevelReward for the flyweight index
 * in the UI temp key, and ignores a missing temp or a key of another type.
 */
using UIBase.NComponent;
using NBase.NObject;
using Flyweight = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
using Logic.NPerform.NGame.NOperate;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
	public class LevelRewardCrystal : IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			if (null == UIBase.NComponent.Static.Instance.Temp)
				return;

			var flyweight = UIBase.NComponent.Static.Instance.Temp.Key as Flyweight;
			if (flyweight == null)
				return;

			QA_LevelReward.Send(flyweight.Index.Value);
		}

		public void OnLongDown()
		{
		}
	}
}
