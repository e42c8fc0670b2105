/*
 * Handles the buy button of the limited level reward popup. Instead of checking a product window
 * stored on the popup, it asks the event package container for limited level reward packages on
 * sale at the current server time, and it stops if none are found. It then checks the Limited
 * group in turn for its purchase count limit, the player creation window and the presence of the
 * product. Each check fails with its own system message before PurchasePopup.Open is reached.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using Flyweight = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
using Group = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Group;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using static Logic.NFeature.NProperty.CountLimit;
using Logic.NEvent;
using Logic.NPerform.NGame.NOperate;
using Swift.Infra;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardPopup
{
	public class LimitedBuy : IHandler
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
			if (field == null || field.LimitedLevelRewardPopup == null)
				return;

			var products = new List<Logic.NTable.NDynamic.EventPackage.Product>();
			// SelectProduct fills the list passed in. Only the list's count is used here; the
			// selected products themselves are not read.
			Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), ESort.LimitedLevelRewardPackage, products);
			if(products.Count == 0)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterBuyLimited");
				return;
			}

			Group dutyGroup = null;
			Logic.NTable.NFlyweight.NLevelReward.LevelReward.Static.Instance.GroupTree.TryGetValue(Flyweight.EGroup.Limited, out dutyGroup);
			if (null == dutyGroup)
				return;

			// Zero means the group has no count limiter. Otherwise, a stock with a count above
			// zero blocks the purchase.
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
			// The player's creation time must lie within the Limited group's Begin..End range,
			// inclusive at both ends.
			if (createTime < dutyGroup.Begin || createTime > dutyGroup.End)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterBuy");
				return;
			}

			if (null == field.LimitedLevelRewardPopup.Product || null == field.LimitedLevelRewardPopup.Purchase || null == field.LimitedLevelRewardPopup.LocalProduct)
			{
				SystemMessage.Notify("LevelRewardPopupNewCharacterProduct");
				return;
			}

			PurchasePopup.Open(field.LimitedLevelRewardPopup.Product, field.LimitedLevelRewardPopup.Purchase, field.LimitedLevelRewardPopup.LocalProduct);
		}

		public void OnLongDown()
		{
		}
	}
}
