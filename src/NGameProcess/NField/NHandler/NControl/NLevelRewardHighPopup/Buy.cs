/*
 * Handles the buy button on the high level-reward popup. A chain of checks runs in order, and each
 * failure shows a message key and stops. Only when every check passes is the purchase popup opened
 * with the popup's Product, Purchase and LocalProduct.
 */
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardHighPopup
{
    public class Buy : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // A missing field or a missing popup ends the tap silently.
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
            {
                return;
            }

            if (null == field.LevelRewardHighPopup)
            {
                return;
            }

            // The sale window uses server time converted to local time. Both ends are inclusive,
            // so a tap at exactly Expire still passes.
            var now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            if (null == field.LevelRewardHighPopup.Product || field.LevelRewardHighPopup.Product.Begin > now || now > field.LevelRewardHighPopup.Product.Expire)
            {
                NField.NFunction.NUI.SystemMessage.Notify("LevelRewardPopupNewCharacterBuyLimited");
                return;
            }

            Logic.NTable.NFlyweight.NLevelReward.LevelReward.Group feature = null;
            // The LimitedHigh group holds the creation-time window and the count limiter. If that
            // group is absent, the tap ends with no message.
            Logic.NTable.NFlyweight.NLevelReward.LevelReward.Static.Instance.GroupTree.TryGetValue(Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup.LimitedHigh, out feature);
            if (null == feature)
            {
                return;
            }

            // A CountLimiter of 0 means there is no purchase limit. Otherwise any stock count
            // above zero under that limiter in the account shows the already-bought message.
            if (0 != feature.CountLimiter)
            {
                Logic.NFeature.NProperty.CountLimit.Stock tableStock = null;
                Logic.Static.Entity.Account.CountLimit.StockTree.TryGetValue(feature.CountLimiter, out tableStock);
                if (null != tableStock)
                {
                    if (0 < tableStock.count)
                    {
                        NField.NFunction.NUI.SystemMessage.Notify("LevelRewardPopupNewCharacterBuyDone");
                        return;
                    }
                }
            }

            var player = Logic.Static.Entity.User.Property.Player;
            var createTime = player.CreateTime;
            // Only characters created within the group's Begin to End range may buy. Both ends
            // count as inside.
            if (createTime < feature.Begin || createTime > feature.End)
            {
                NField.NFunction.NUI.SystemMessage.Notify("LevelRewardPopupNewCharacterBuy");
                return;
            }

            if (null == field.LevelRewardHighPopup.Product)
            {
                NField.NFunction.NUI.SystemMessage.Notify("LevelRewardPopupNewCharacterProduct");
                return;
            }

            if (null == field.LevelRewardHighPopup.Purchase)
            {
                NField.NFunction.NUI.SystemMessage.Notify("LevelRewardPopupNewCharacterProduct");
                return;
            }

            if (null == field.LevelRewardHighPopup.LocalProduct)
            {
                NField.NFunction.NUI.SystemMessage.Notify("LevelRewardPopupNewCharacterProduct");
                return;
            }

            // The purchase popup needs all three objects, so each one is checked just before this
            // call.
            NGameProcess.NStatic.NFunction.PurchasePopup.Open(field.LevelRewardHighPopup.Product, field.LevelRewardHighPopup.Purchase, field.LevelRewardHighPopup.LocalProduct);
        }

        public void OnLongDown()
        {
        }
    }
}
