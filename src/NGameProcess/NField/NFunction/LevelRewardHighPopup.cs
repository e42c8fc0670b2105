/*
 * Runs the level reward popup for the LimitedHigh group, using the shared rules in
 * LevelRewardPopup. Open reserves the field slot and tags it with its group. LoadComplete wires
 * the buttons and fills both parts: the single next basic reward and the crystal list. The two
 * Update methods take the popup object, so they can be called again to refresh after a claim or a
 * purchase.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Table = Logic.NTable.NFlyweight.NLevelReward.LevelReward;
    using EGroup = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup;

    /// <summary>
    /// The level reward popup of the LimitedHigh group (Field.LevelRewardHighPopup): the next
    /// basic reward and a list of the crystal rewards of the bought package. The rules are those
    /// of LevelRewardPopup.
    /// </summary>
    public static class LevelRewardHighPopup
    {
        // The popup's own control class (the object control's Control names the newer popup's).
        private static NGameObject.NControl.LevelRewardHighPopup GetControl(NGameObject.NObject.NField.NControl.LevelRewardHighPopup popup)
        {
            // The cast yields null if the control is of another type, and the Update methods then
            // return without doing anything.
            return popup.GetControl() as NGameObject.NControl.LevelRewardHighPopup;
        }

        public static void Open()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.LevelRewardHighPopup)
                return;
            field.LevelRewardHighPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardHighPopup>.Load(LoadComplete);
            // The group is stored on the object the loader returned, alongside the reserved slot.
            field.LevelRewardHighPopup.eGroup = EGroup.LimitedHigh;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.LevelRewardHighPopup popup)
        {
            NGameObject.NControl.LevelRewardHighPopup control = GetControl(popup);
            control.Enable(true);
            control.BtnClose.Handler = new NHandler.NControl.NLevelRewardHighPopup.Close();
            control.BtnBuy.Handler = new NHandler.NControl.NLevelRewardHighPopup.Buy();
            control.BtnDetail.Handler = new NHandler.NControl.NLevelRewardHighPopup.Detail();

            UpdateLevelItemReward(popup);
            UpdateLevelCrystalReward(popup);
            NGameProcess.NStatic.NFunction.CombinedPackagePopup.AttachControl(control, control.BtnClose);
        }

        /// <summary>
        /// The first basic reward not taken; hidden once every one is taken.
        /// </summary>
        public static void UpdateLevelItemReward(NGameObject.NObject.NField.NControl.LevelRewardHighPopup popup)
        {
            NGameObject.NControl.LevelRewardHighPopup control = GetControl(popup);
            if (null == control)
                return;

            // This picks the first gold leaf reward in Rewards order that has not been received.
            // For example, with levels 10 (received), 20 and 30, it shows level 20.
            Table.Flyweight next = LevelRewardPopup.Rewards(EGroup.LimitedHigh).FirstOrDefault(reward => 0 < reward.GoldLeaf.Value && !LevelRewardPopup.IsReceived(reward));
            control.BtnLevelReward.gameObject.SetActive(null != next);
            if (null == next)
                return;

            control.TextLevelGoal.SetText(next.Level.Value);
            // The filter above guarantees GoldLeaf is positive, so the ulong cast never sees a
            // negative value.
            control.TextLevelReward.SetText(Common.FormatMoneyType((ulong)next.GoldLeaf.Value), false);
            control.BtnLevelReward.Handler = new NHandler.NControl.NLevelRewardHighPopup.LevelReward();
            // The button's key is the reward flyweight, so the claim handler knows which reward to
            // take.
            control.BtnLevelReward.SetReturnKey(next);
            // The button is visible but enabled only once the level is reached.
            control.BtnLevelReward.SetState(LevelRewardPopup.IsReached(next));
        }

        public static void UpdateLevelCrystalReward(NGameObject.NObject.NField.NControl.LevelRewardHighPopup popup)
        {
            NGameObject.NControl.LevelRewardHighPopup control = GetControl(popup);
            if (null == control)
                return;

            bool bought = LevelRewardPopup.IsBought(EGroup.LimitedHigh);
            // All rows are removed first, so refreshing does not duplicate them.
            control.RemoveListItemAll();
            foreach (Table.Flyweight reward in LevelRewardPopup.Rewards(EGroup.LimitedHigh).Where(reward => 0 < reward.BonusCrystal.Value))
            {
                var item = control.CrystalList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NLevelRewardHighPopup.LevelRewardHighItem;
                item.TableIndex = reward.Index.Value;
                // This stores whether the reward was taken, which the button state below reads.
                item.IsRewardGoal = LevelRewardPopup.IsReceived(reward);
                item.SetItem(reward.Level.Value, null, reward.BonusCrystal.Value);
                item.BtnReward.Handler = new NHandler.NControl.NLevelRewardHighPopup.LevelReward();
                item.BtnReward.SetReturnKey(reward);
                // A crystal reward is claimable only when all three hold: the package is bought,
                // it is not yet taken, and the level is reached.
                item.BtnReward.SetState(bought && !item.IsRewardGoal && LevelRewardPopup.IsReached(reward));
            }
            control.CrystalList.Sort();
        }

        public static void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.LevelRewardHighPopup)
                return;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.LevelRewardHighPopup>.Unload(field.LevelRewardHighPopup);
            // Clearing the slot lets Open load the popup again.
            field.LevelRewardHighPopup = null;
        }
    }
}
