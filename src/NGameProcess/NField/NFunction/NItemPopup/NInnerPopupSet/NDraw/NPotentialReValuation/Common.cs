/*
 * Refreshes the shared potential revaluation popup. It resets the effect objects and shows the
 * metho and cube costs in red when the user has too little, gray otherwise. It stores both
 * shortfalls on the popup and redraws wherever the valued item lives. The choose and complete
 * popups call it from their load callbacks, so ItemPopupPotentialReValuationPopup and its Control
 * must already be loaded. The state is set to Ready only after everything else is done.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.NPotentialReValuation
{
    using System;
    using System.Collections.Generic;

    public static class Common
    {
        /// <summary>
        /// Hot time key whose presence in HotTime.ValueTree switches the shown metho cost to
        /// HottimeMetho.
        /// </summary>
        private const int REVALUATION_HOT_TIME_INDEX = Logic.HotTimeType.Type.Etc_Percent_Discount_Retry_Valuation_Cost;

        public static void UpdateRevaluation()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.ItemPopupPotentialReValuationPopup control = field.ItemPopupPotentialReValuationPopup.Control;

            // Back to the idle look: forward input block off, current effect and white frame
            // hidden, normal effect shown and reinitialized.
            control.InputBlockForward.SetActive(false);
            control.CurrentEffect.gameObject.SetActive(false);
            control.FrameWhite.gameObject.SetActive(false);
            control.EffectNormal.gameObject.SetActive(true);
            control.EffectNormal.Initialize();

            int needMetho = 0;
            if (true == Logic.Static.HotTime.ValueTree.ContainsKey(REVALUATION_HOT_TIME_INDEX))
            {
                needMetho = control.HottimeMetho;
            }
            else
            {
                needMetho = control.OriginMetho;
            }

            string methoText;
            // Negative means short. Example: money 500 and cost 800 give -300, drawn red; money
            // 800 gives 0, which counts as enough.
            long lackMetho = Logic.Static.Entity.User.Bag.Money - needMetho;
            if (lackMetho < 0)
            {
                methoText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Red + needMetho;
            }
            else
            {
                methoText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + needMetho;
            }

            control.NeedMetho.SetText(NGameProcess.NField.NFunction.Common.FormatMoneyType(methoText), false);
            field.ItemPopupPotentialReValuationPopup.lackMetho = lackMetho;

            int needCube = control.NeedCubeCount;
            int haveCube = 0;
            // haveCube takes the stack count of the cube sort whose index equals CubeItemIndex,
            // stays 0 when none matches, and with several matches the last one wins.
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> pair in Logic.Static.Entity.User.Bag.SortTree)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = pair.Key;
                if (true == itemFlyweight.Cube.Null)
                {
                    continue;
                }

                if (field.ItemPopupPotentialReValuationPopup.CubeItemIndex != itemFlyweight.Index)
                {
                    continue;
                }

                haveCube = pair.Value.StackCount;
            }

            string cubeText;
            // Example: 2 owned and 3 needed give -1 and a red count; unlike metho, this text skips
            // FormatMoneyType.
            int lackCube = haveCube - needCube;
            if (lackCube < 0)
            {
                cubeText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Red + needCube;
            }
            else
            {
                cubeText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + needCube;
            }

            control.NeedCube.SetText(cubeText, false);
            field.ItemPopupPotentialReValuationPopup.lackCube = lackCube;

            // A bag item refreshes the bag list; a suit item updates its slot, syncs the suit tree
            // and both creatures' resources; an item in neither gets no redraw.
            if (true == Logic.Static.Entity.User.Bag.ItemTree.ContainsKey(control.ValuedItem.Base.ItemNo))
            {
                NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();
            }
            else if (true == Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey(control.ValuedItem.Base.ItemNo))
            {
                Suit.UpdateSlot(control.ValuedItem);
                Logic.NPerform.NLogic.NProcess.Suit.SyncTree(Logic.Static.Entity.User.Property.Suit);
                NGameProcess.NCreature.Character.UpdateCreatureResource(field.PC.Creature, field.PC.LogicAgent);
                NGameProcess.NCreature.Character.UpdateCreatureResource(field.Suit.Creature, field.PC.LogicAgent);
            }

            control.state = NGameObject.NControl.ItemPopupPotentialReValuationPopup.State.Ready;
        }
    }
}
