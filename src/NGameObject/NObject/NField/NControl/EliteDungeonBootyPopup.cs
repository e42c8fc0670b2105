/*
 * Opens and closes the elite dungeon booty popup, which lists each reward item with its drop rate.
 * Open stores the popup object on Field and then sets the elite flyweight on it. LoadComplete, the
 * callback passed to the loader, reads that flyweight back from Field and fills the list with it.
 * Field.EliteDungeonBootyPopup holds the single instance: Open does nothing while it is set, and
 * Close unloads it and clears the field.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    using Flyweight = Logic.NTable.NFlyweight.NWorld.Elite.Flyweight;
    using RewardItems = Logic.NTable.NFlyweight.NWorld.Elite.RewardItems;
    using UIBase.NObject.NList;
    using NGameObject.NControl;
    using NGameObject.NControl.NEliteDungeonBootyPopup;
    using global::System;
    using UnityEngine;
    using UIBase.NComponent.NList;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NEliteDungeonBootyPopup;

    public class EliteDungeonBootyPopup : AObjectControl
    {
        public Flyweight eliteFlyweight;

        public NGameObject.NControl.EliteDungeonBootyPopup Control { get { return GetControl() as NGameObject.NControl.EliteDungeonBootyPopup; } }
        public static void Open(Flyweight flyweight)
        {
            Field field = Static.Instance.Field;
            // Only one booty popup can exist at a time: a second Open while the field is set is
            // ignored and keeps the first flyweight.
            if (null != field.EliteDungeonBootyPopup)
                return;

            field.EliteDungeonBootyPopup = Loader<EliteDungeonBootyPopup>.Load(LoadComplete);
            // Set only after Load returns; LoadComplete reads the flyweight through this field.
            field.EliteDungeonBootyPopup.eliteFlyweight = flyweight;
        }
        private static void LoadComplete(EliteDungeonBootyPopup objectControl)
        {
            Field field = Static.Instance.Field;

            // The loaded object must be the one Open stored on Field, because everything below
            // goes through the Field reference.
            Swift.Infra.Trace.Assert(objectControl == field.EliteDungeonBootyPopup);
            var control = field.EliteDungeonBootyPopup.Control;

            control.Enable(true);

            // Close here is the handler class from the imported handler namespace, not the static
            // Close method below.
            control.BtnClose.Handler = new Close();
            
            // index selects the reward group, which is the SetList slot used in every row.
            // itemIndex counts rows within a group and restarts at 0 for each group.
            int index = 0;
            int itemIndex = 0;
            EliteBootyItem item = null;
            var flyweight = field.EliteDungeonBootyPopup.eliteFlyweight;
            // 0 메인 보상 , 1 보조 보상
            foreach (RewardItems rewardItemList in flyweight.RewardItemList)
            {
                itemIndex = 0;
                // A B C D 보상
                foreach (RewardItems.RateData item2 in rewardItemList.RewardItemList)
                {
                    item = null;
                    // Rows are shared across groups, and a new row is added only when the list is
                    // too short. Example: a first group of 3 entries on an empty list adds rows 0
                    // to 2, and a second group of 2 entries reuses rows 0 and 1 and fills its own
                    // slot.
                    if (control.BootyList.Count <= itemIndex)
                    {
                        UIListItem uiItem = control.BootyList.Add(new UIBase.NComponent.NList.ListItem(), false);
                        item = uiItem as EliteBootyItem;
                    }
                    else
                    {
                        item = control.BootyList.ListItem[itemIndex].Item as EliteBootyItem;
                    }

                    // Incremented before the parity test, so the first row (1) shows its
                    // background, the second (2) hides it, and so on alternately.
                    itemIndex++;
                    SetItem setItem = item.SetList[index];

                    if (itemIndex % 2 == 0) { item.BackgroundObject.SetActive(false); }
                    else { item.BackgroundObject.SetActive(true); }

                    // The reward's item pair is cast to the client item flyweight, whose Language
                    // key is looked up to give the displayed name.
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight2 = item2.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight2.Language);
                    setItem.TextItemName.SetText(language, false);
                    // Only items with an Equip part get the grade color; for other items the label
                    // keeps whatever color it already had.
                    if(flyweight2.Equip.Null == false)
                        setItem.TextItemName.SetColor(flyweight2.Equip.Grade.ColorRef.Flyweight.Color);
                    // The rate is rounded to two decimals before the percent sign is appended; for
                    // example, 12.3456 shows as 12.35%.
                    var probability = Math.Round(item2.BootyRate, 2);
                    setItem.TextProbability.SetText(probability + "%", false);
                }
                index++;
            }
            // Reset and sort run once, after every group has filled its rows.
            control.BootyList.ResetPosition();
            control.BootyList.Sort();
        }
        public static void Close()
        {
            Field field = Static.Instance.Field;
            // Does nothing if no popup is stored; otherwise it unloads the popup and clears the
            // field, so a later Open loads a fresh one.
            if (null == field.EliteDungeonBootyPopup)
                return;

			var control = field.EliteDungeonBootyPopup.Control;

            Loader<EliteDungeonBootyPopup>.Unload(field.EliteDungeonBootyPopup);
            field.EliteDungeonBootyPopup = null;
        }
    }
}
