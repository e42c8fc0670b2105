/*
 * Builds the list of items the chosen upgrade item can be used on. It clears the list, then walks
 * the equipped slots and then the bag, adding a DirectUpgradeListItem row for each item that
 * passes four checks. The item must have equip data and upgrade data, its Equip.Count must be
 * below the use item's DirectUpgradeLevel, and its upgrade MaxLevel must reach that level. The
 * list is then sorted, the empty description is shown when nothing qualifies, and the close button
 * is set up and pushed to the back-button stack. The use item is read from the field's
 * DirectUpgradePopup.
 */
using Logic.NFeature;
using NGameObject.NObject;
using NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NDirectUpgradePopup
{
    public class DirectUpgradeSelectItem : MonoBehaviour
    {
        public CUIButton CloseButton;

        public CUIListNew List;

        public CUIText DescEmpty;

        public void SetPopup (ref Item item)
        {
            var field = NObject.Static.Instance.Field;

            this.List.RemoveAll();
            {
                Dictionary<ulong, Logic.NFeature.NProperty.Suit.Slot>.Enumerator e = Logic.Static.Entity.User.Property.Suit.SlotTree.GetEnumerator();
                while (e.MoveNext())
                {
                    Logic.NFeature.NProperty.Suit.Slot slot = e.Current.Value;
                    if (slot.Item.Equip != null)
                    {
                        if (slot.Item.Base.Flyweight.Equip.Upgrade.Null == false)
                        {
                            // For example, with DirectUpgradeLevel 10, an item at count 7 with max
                            // level 15 is listed. An item at count 10, or one with max level 8, is
                            // not.
                            if (slot.Item.Equip.Count < field.DirectUpgradePopup.useItem.Base.Flyweight.DirectUpgrade.DirectUpgradeLevel)
                            {
                                if (slot.Item.Base.Flyweight.Equip.Upgrade.MaxLevel >= field.DirectUpgradePopup.useItem.Base.Flyweight.DirectUpgrade.DirectUpgradeLevel)
                                {
                                    // The returned row is cast to DirectUpgradeListItem and used
                                    // directly, so the list's row must carry that component.
                                    UIListItem item1 = this.List.Add(new ListItem(), false);

                                    var item2 = item1 as DirectUpgradeListItem;
                                    item2.SetItem(slot.Item);
                                }
                            }
                        }
                    }
                }
            }

            {
                // Bag items go through the same four checks as the equipped slots, after all of
                // the slot rows.
                foreach(var pair in Logic.Static.Entity.User.Bag.ItemTree)
                {
                    var useItem = pair.Value;
                    if(useItem.Equip != null)
                    {
                        if (useItem.Base.Flyweight.Equip.Upgrade.Null == false)
                        {
                            if (useItem.Equip.Count < field.DirectUpgradePopup.useItem.Base.Flyweight.DirectUpgrade.DirectUpgradeLevel)
                            {
                                if (useItem.Base.Flyweight.Equip.Upgrade.MaxLevel >= field.DirectUpgradePopup.useItem.Base.Flyweight.DirectUpgrade.DirectUpgradeLevel)
                                {
                                    UIListItem item1 = this.List.Add(new ListItem(), false);

                                    var item2 = item1 as DirectUpgradeListItem;
                                    item2.SetItem(useItem);
                                }
                            }
                        }
                    }
                }
            }

            // Rows are sorted only after both sources are added, so the final order does not
            // depend on slots coming first.
            this.List.Sort();


            // DescEmpty is shown when neither the slots nor the bag produced a row.
            if (this.List.Count == 0)
            {
                this.DescEmpty.gameObject.SetActive(true);
            }

            this.CloseButton.Handler = new Close();

            StackBackButton.Push(this.CloseButton);
        }
    }
}
