/*
 * Runs the newer level reward popup for two groups, each kept in its own field slot, with the
 * rules taken from LevelRewardPopup. Get and Set map a group to its slot, and the group is also
 * stored on the popup object. LoadComplete puts the group in the buttons' keys and builds a basic
 * reward list and a crystal list. Both lists share SetButtons, which toggles between a claim
 * button and a completed one.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Table = Logic.NTable.NFlyweight.NLevelReward.LevelReward;
    using EGroup = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup;

    /// <summary>
    /// The newer level reward popup, for the LimitedNew and LevelRewardNew_20170831 groups (each
    /// in its own field slot): a list of the basic rewards (items or gold leaf) and a list of the
    /// crystal rewards of the bought package. The rules are those of LevelRewardPopup.
    /// </summary>
    public static class LevelRewardNewPopup
    {
        private static NGameObject.NObject.NField.NControl.LevelRewardNewPopup Get(EGroup group)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Any group other than LimitedNew maps to the _20170831 slot.
            return EGroup.LimitedNew == group ? field.LevelRewardNewPopup : field.LevelRewardNewPopup_20170831;
        }

        private static void Set(EGroup group, NGameObject.NObject.NField.NControl.LevelRewardNewPopup popup)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (EGroup.LimitedNew == group)
                field.LevelRewardNewPopup = popup;
            else
                field.LevelRewardNewPopup_20170831 = popup;
        }

        public static void Open(EGroup group)
        {
            // The guard is per group, so both popups can be open at the same time.
            if (null != Get(group))
                return;
            var popup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardNewPopup>.Load(LoadComplete);
            // The group is set on the returned object, and LoadComplete and both Update methods
            // read it from there.
            popup.eGroup = group;
            Set(group, popup);
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.LevelRewardNewPopup popup)
        {
            NGameObject.NControl.LevelRewardNewPopup control = popup.Control;
            control.Enable(true);
            // The close and buy handlers read the popup's group from the key.
            control.BtnClose.Handler = new NHandler.NControl.NLevelRewardNewPopup.Close();
            control.BtnClose.SetReturnKey(popup.eGroup);
            control.BtnBuy.Handler = new NHandler.NControl.NLevelRewardNewPopup.Buy();
            control.BtnBuy.SetReturnKey(popup.eGroup);
            control.BtnDetail.Handler = new NHandler.NControl.NLevelRewardNewPopup.Detail();

            UpdateLevelItemReward(popup);
            UpdateLevelCrystalReward(popup);
            NGameProcess.NStatic.NFunction.CombinedPackagePopup.AttachControl(control, control.BtnClose);
        }

        public static void UpdateLevelItemReward(NGameObject.NObject.NField.NControl.LevelRewardNewPopup popup)
        {
            NGameObject.NControl.LevelRewardNewPopup control = popup.Control;
            if (null == control)
                return;

            control.ItemList.RemoveAll();
            // A row is made for each reward that carries items or gold leaf. Rewards with only
            // crystals go to the other list.
            foreach (Table.Flyweight reward in LevelRewardPopup.Rewards(popup.eGroup).Where(reward => 0 < reward.ItemCount.Value || 0 < reward.GoldLeaf.Value))
            {
                var item = control.ItemList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NLevelRewardNewPopup.LevelRewardNewItemListItem;
                item.LevelText.SetText(reward.Level.Value);
                item.RewardText.SetText(RewardText(reward));
                // Basic rewards need no purchase, so the allowed flag is always true here.
                SetButtons(item.BtnReward, item.BtnRewardComplete, reward, true);
            }
            control.ItemList.Sort();
        }

        public static void UpdateLevelCrystalReward(NGameObject.NObject.NField.NControl.LevelRewardNewPopup popup)
        {
            NGameObject.NControl.LevelRewardNewPopup control = popup.Control;
            if (null == control)
                return;

            bool bought = LevelRewardPopup.IsBought(popup.eGroup);
            control.CrystalList.RemoveAll();
            foreach (Table.Flyweight reward in LevelRewardPopup.Rewards(popup.eGroup).Where(reward => 0 < reward.BonusCrystal.Value))
            {
                var item = control.CrystalList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NLevelRewardNewPopup.LevelRewardNewCrystalListItem;
                item.LevelText.SetText(reward.Level.Value);
                item.RewardText.SetText(Common.FormatMoneyType((ulong)reward.BonusCrystal.Value), false);
                // Crystal rows can be claimed only when the group's package is bought.
                SetButtons(item.BtnReward, item.BtnRewardComplete, reward, bought);
            }
            control.CrystalList.Sort();
        }

        /// <summary>
        /// The item's name and count, or else the gold leaf.
        /// </summary>
        private static string RewardText(Table.Flyweight reward)
        {
            var item = (null == reward.Item) ? null : reward.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // Item text needs both a positive count and a resolvable item flyweight. For example,
            // a count of 3 gives the item's message followed by " x3". Otherwise the gold leaf
            // amount is shown.
            if (0 < reward.ItemCount.Value && null != item)
                return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language) + " x" + reward.ItemCount.Value;
            return Common.FormatMoneyType((ulong)reward.GoldLeaf.Value);
        }

        // A taken reward shows the complete button; another can be taken once allowed and reached.
        private static void SetButtons(UIBase.NComponent.CUIButton btnReward, UIBase.NComponent.CUIButton btnComplete, Table.Flyweight reward, bool allowed)
        {
            bool received = LevelRewardPopup.IsReceived(reward);
            // Exactly one of the two buttons is visible, depending on whether the reward was
            // received.
            btnComplete.gameObject.SetActive(received);
            btnReward.gameObject.SetActive(!received);
            btnReward.Handler = new NHandler.NControl.NLevelRewardNewPopup.LevelReward();
            btnReward.SetReturnKey(reward);
            // The claim button is enabled only when the reward is allowed, not yet taken and its
            // level is reached.
            btnReward.SetState(allowed && !received && LevelRewardPopup.IsReached(reward));
        }

        public static void Close(EGroup group)
        {
            var popup = Get(group);
            if (null == popup)
                return;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardNewPopup>.Unload(popup);
            // Only this group's slot is cleared, so the other group's popup stays open.
            Set(group, null);
        }
    }
}
