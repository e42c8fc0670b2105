/*
 * On release, claims a limited level reward. It takes the flyweight from the UI temp key and sends
 * QA_LevelReward for its index, but only when the player's creation time lies within that
 * flyweight group's Begin..End range.
 */
using System;
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using Flyweight = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
using Logic.NPerform.NGame.NOperate;
using Swift.Infra;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
	public class LimitedLevelReward : IHandler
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

			var createTime = Logic.Static.Entity.User.Property.Player.CreateTime;
			// Both bounds are inclusive. A creation time outside them shows a system message and
			// sends nothing.
			if (createTime < flyweight.group.Begin || createTime > flyweight.group.End)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterReward");
				return;
			}

			QA_LevelReward.Send(flyweight.Index.Value);
		}

		public void OnLongDown()
		{
		}
	}
}
