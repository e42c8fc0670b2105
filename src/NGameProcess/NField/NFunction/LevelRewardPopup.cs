namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Table = Logic.NTable.NFlyweight.NLevelReward.LevelReward;
    using EGroup = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup;

    /// <summary>
    /// The level reward popups. They open inside the combined package popup, on the server's
    /// answer to the read its level reward tab sends, for the group of that tab. Each reward of a
    /// group is a row of the level reward table: its gold leaf (or item) is the basic reward, its
    /// bonus crystal the reward of the bought package; a reward taken is in the account's history.
    /// This class draws the first two groups (Normal and Limited) on the LevelRewardPopup control.
    /// </summary>
    public static class LevelRewardPopup
    {
        /// <summary>
        /// The rewards of the group by level, or none when the table has no such group.
        /// </summary>
        internal static List<Table.Flyweight> Rewards(EGroup group)
        {
            Table.Group feature;
            if (!Table.Static.Instance.GroupTree.TryGetValue(group, out feature))
                return new List<Table.Flyweight>();
            return feature.dicFilweights.Values.OrderBy(reward => reward.Level.Value).ToList();
        }

        internal static bool IsReceived(Table.Flyweight reward)
        {
            return null != Logic.Static.Entity.Account.LevelRewardHistory.Search(reward.Index.Value);
        }

        internal static bool IsReached(Table.Flyweight reward)
        {
            return Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value >= reward.Level.Value;
        }

        /// <summary>
        /// The group's package is bought when its count limiter holds a purchase.
        /// </summary>
        internal static bool IsBought(EGroup group)
        {
            Table.Group feature;
            Logic.NFeature.NProperty.CountLimit.Stock stock;
            return Table.Static.Instance.GroupTree.TryGetValue(group, out feature)
                && Logic.Static.Entity.Account.CountLimit.StockTree.TryGetValue(feature.CountLimiter, out stock)
                && 0 < stock.count;
        }

        /// <summary>
        /// Opens the popup of the group whose tab the combined package popup shows.
        /// </summary>
        public static void Open()
        {
            var packagePopup = NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup;
            if (null == packagePopup)
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            // The menu bar's level reward entry opens the window on no tab: its popup is the normal group's.
            switch (null == packagePopup.SelectedTab ? "LevelReward" : packagePopup.SelectedTab.Flyweight.Type.Text)
            {
                case "LevelReward":
                    if (null == field.LevelRewardPopup)
                        field.LevelRewardPopup = Load(EGroup.Normal);
                    break;
                case "LimitedLevelReward":
                    if (null == field.LimitedLevelRewardPopup)
                        field.LimitedLevelRewardPopup = Load(EGroup.Limited);
                    break;
                case "LevelRewardNew":
                    LevelRewardNewPopup.Open(EGroup.LimitedNew);
                    break;
                case "LevelRewardNew_20170831":
                    LevelRewardNewPopup.Open(EGroup.LevelRewardNew_20170831);
                    break;
                case "LevelRewardHigh":
                    LevelRewardHighPopup.Open();
                    break;
            }
        }

        private static NGameObject.NObject.NField.NControl.LevelRewardPopup Load(EGroup group)
        {
            var popup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardPopup>.Load(LoadComplete);
            popup.eGroup = group;
            return popup;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.LevelRewardPopup popup)
        {
            NGameObject.NControl.LevelRewardPopup control = popup.Control;
            bool limited = EGroup.Limited == popup.eGroup;
            control.Enable(true);
            control.FrameTextureNormal.SetActive(!limited);
            control.FrameTextureLimit.SetActive(limited);
            if (limited)
            {
                control.BtnClose.Handler = new NHandler.NControl.NLevelRewardPopup.LimitedClose();
                control.BtnBuy.Handler = new NHandler.NControl.NLevelRewardPopup.LimitedBuy();
            }
            else
            {
                control.BtnClose.Handler = new NHandler.NControl.NLevelRewardPopup.Close();
                control.BtnBuy.Handler = new NHandler.NControl.NLevelRewardPopup.Buy();
                var products = new List<Logic.NTable.NDynamic.EventPackage.Product>();
                Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), Logic.NTable.NDynamic.EventPackage.ESort.LevelRewardPackage, products);
                popup.Product = products.FirstOrDefault();
                popup.Purchase = null == popup.Product ? null : Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(popup.Product.Package);
                popup.LocalProduct = null == popup.Purchase ? null : NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(popup.Purchase.Code);
            }
            control.BtnDetail.Handler = new NHandler.NControl.NLevelRewardPopup.Detail();

            UpdateLevelReward(popup);
            UpdateLevelCrystalReward(popup);
            NGameProcess.NStatic.NFunction.CombinedPackagePopup.AttachControl(control, control.BtnClose);
        }

        /// <summary>
        /// The basic reward shown is the first one not taken; its button works once the level is
        /// reached. With every basic reward taken it is hidden.
        /// </summary>
        public static void UpdateLevelReward(NGameObject.NObject.NField.NControl.LevelRewardPopup popup)
        {
            NGameObject.NControl.LevelRewardPopup control = popup.Control;
            if (null == control)
                return;

            bool limited = EGroup.Limited == popup.eGroup;
            Table.Flyweight next = Rewards(popup.eGroup).FirstOrDefault(reward => 0 < reward.GoldLeaf.Value && !IsReceived(reward));
            control.LevelItem.SetActive(!limited && null != next);
            control.LevelItemLimit.SetActive(limited && null != next);
            if (null == next)
                return;

            (limited ? control.TextLevelGoalLimit : control.TextLevelGoal).SetText(next.Level.Value);
            (limited ? control.TextLevelRewardLimit : control.TextLevelReward).SetText(Common.FormatMoneyType((ulong)next.GoldLeaf.Value), false);
            control.BtnLevelReward.Handler = limited ? (NBase.NObject.IHandler)new NHandler.NControl.NLevelRewardPopup.LimitedLevelReward() : new NHandler.NControl.NLevelRewardPopup.LevelReward();
            control.BtnLevelReward.SetReturnKey(next);
            control.BtnLevelReward.SetState(IsReached(next));
        }

        /// <summary>
        /// One row per crystal reward; a row can be taken once the package is bought and the
        /// level reached, and stays marked once taken.
        /// </summary>
        public static void UpdateLevelCrystalReward(NGameObject.NObject.NField.NControl.LevelRewardPopup popup)
        {
            NGameObject.NControl.LevelRewardPopup control = popup.Control;
            if (null == control)
                return;

            bool limited = EGroup.Limited == popup.eGroup;
            bool bought = IsBought(popup.eGroup);
            control.RemoveListItemAll();
            foreach (Table.Flyweight reward in Rewards(popup.eGroup).Where(reward => 0 < reward.BonusCrystal.Value))
            {
                var item = control.CrystalList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NLevelRewardPopup.LevelRewardCrystalItem;
                item.TableIndex = reward.Index.Value;
                item.IsRewardGoal = IsReceived(reward);
                item.SetItem(reward.Level.Value, null, reward.BonusCrystal.Value);
                item.FrameNormal.SetActive(!limited);
                item.FrameLimit.SetActive(limited);
                item.BtnReward.Handler = limited ? (NBase.NObject.IHandler)new NHandler.NControl.NLevelRewardPopup.LimitedLevelRewardCrystal() : new NHandler.NControl.NLevelRewardPopup.LevelRewardCrystal();
                item.BtnReward.SetReturnKey(reward);
                item.BtnReward.SetState(bought && !item.IsRewardGoal && IsReached(reward));
            }
            control.CrystalList.Sort();
        }

        public static void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.LevelRewardPopup)
                return;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardPopup>.Unload(field.LevelRewardPopup);
            field.LevelRewardPopup = null;
        }

        public static void CloseLimitedPopup()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.LimitedLevelRewardPopup)
                return;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardPopup>.Unload(field.LimitedLevelRewardPopup);
            field.LimitedLevelRewardPopup = null;
        }
    }
}
