/*
 * Shows the event count limit row as a single text. SetEventCountLimit replaces that text, and
 * ChangeItemSize sets the row height to the label's height while keeping the width.
 */
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {
    public class EventCountLimit : IAbilityListItem {
        public CUIText TextLabel;

        public override AbilityListItem.EType GetAbilityListItemType() {
            return AbilityListItem.EType.EventCountLimit;
        }

        public override void ChangeItemSize(ListItem item) {
            item.Size = new Vector2(item.Size.x, this.TextLabel.Label.height);
        }

        public void SetEventCountLimit(string value) {
            this.TextLabel.SetText(value, false);
        }
    }
}
