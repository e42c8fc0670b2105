/*
 * Handles the buy button of the new-character level reward popup. On release it picks the popup
 * object for the group stored in the UI temp key, then runs a chain of checks before opening the
 * purchase popup. Each failed check either returns silently or shows a system message and stops,
 * so only a request that passes every check reaches PurchasePopup.Open. The checks read the server
 * clock, the level reward group table, the account's count-limit stocks and the player's creation
 * time.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using Flyweight = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
using Group = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Group;
using static Logic.NFeature.NProperty.CountLimit;
using Swift.Infra;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardNewPopup
{
	public class Buy : IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var group = (Flyweight.EGroup)UIBase.NComponent.Static.Instance.Temp.Key;
			NGameObject.NObject.NField.NControl.LevelRewardNewPopup obj = null;
			// Only the two listed groups map to a popup object. Any other group leaves obj null,
			// and the handler returns below.
			switch (group)
			{
				case Flyweight.EGroup.LimitedNew:
					obj = field.LevelRewardNewPopup;
					break;
				case Flyweight.EGroup.LevelRewardNew_20170831:
					obj = field.LevelRewardNewPopup_20170831;
					break;
			}

			if (null == obj || null == obj.Control)
				return;

			var series = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			// The product can be bought only while Begin <= now <= Expire, and both ends are
			// inclusive.
			if (null == obj.Product || obj.Product.Begin > series || series > obj.Product.Expire)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterBuyLimited");
				return;
			}

			Group dutyGroup = null;
			Logic.NTable.NFlyweight.NLevelReward.LevelReward.Static.Instance.GroupTree.TryGetValue(obj.eGroup, out dutyGroup);
			if (null == dutyGroup)
				return;

			// A CountLimiter of 0 means the group has no count limiter. Otherwise, a stock count
			// above 0 stops the purchase.
			if (0 != dutyGroup.CountLimiter)
			{
				Stock stock = null;
				Logic.Static.Entity.Account.CountLimit.StockTree.TryGetValue(dutyGroup.CountLimiter, out stock);
				if (null != stock && 0 < stock.count)
				{
					SystemMessage.Notify("LevelRewardPopupNewCharacterBuyDone");
					return;
				}
			}

			var createTime = Logic.Static.Entity.User.Property.Player.CreateTime;
			// The player's creation time must fall within the group's Begin..End range, inclusive
			// at both ends.
			if (createTime < dutyGroup.Begin || createTime > dutyGroup.End)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterBuy");
				return;
			}

			if (null == obj.Product || null == obj.Purchase || null == obj.LocalProduct)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterProduct");
				return;
			}

			PurchasePopup.Open(obj.Product, obj.Purchase, obj.LocalProduct);
		}

		public void OnLongDown()
		{
		}
	}
}
