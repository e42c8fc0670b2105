using Logic.NFeature;
using NGameObject.NObject;
using NGameProcess.NField.NHandler.NControl.NInocentItemPopup;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NInocentItemPopup
{
    /// <summary>
    /// Item selection view of the innocence scroll popup: lists the equipment whose options the
    /// scroll can reset, from equipped slots first and then the bag.
    /// </summary>
    public class InocentItemSelectItem : MonoBehaviour
    {
        public CUIButton CloseButton;

        public CUIListNew List;

        public void SetPopup()
        {
            // Cleared first so that coming back from the confirm screen does not stack rows.
            this.List.RemoveAll();
            foreach (var pair in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                AddItem(pair.Value.Item);
            }
            foreach (var pair in Logic.Static.Entity.User.Bag.ItemTree)
            {
                AddItem(pair.Value);
            }
            this.List.Sort();

            this.CloseButton.Handler = new Close();
            StackBackButton.Push(this.CloseButton);
        }

        /// <summary>
        /// A row shows the equipment as the direct upgrade's rows do; its buttons pick it for the
        /// scroll or show its info.
        /// </summary>
        private void AddItem(Item item)
        {
            if (item.Equip == null)
            {
                return;
            }

            var row = this.List.Add(new ListItem(), false) as NDirectUpgradePopup.DirectUpgradeListItem;
            row.SetItem(item);
            row.Select.Handler = new SelectItem(item);
            row.ItemDetail.Handler = new SelectItemInfo(item);
        }
    }
}
