/*
 * Shows an emblem row made of a sprite, a name text and a description text. Row height follows the
 * emblem sprite's local height rather than the text, and the width stays as the list set it.
 * SetEmblemOption sets the sprite by name and both texts, with no layout step.
 */
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {
    public class EmblemOption : IAbilityListItem {
        public CUISprite EmblemIcon;
        public CUIText TextName;
        public CUIText TextDescription;

        public override AbilityListItem.EType GetAbilityListItemType() {
            return AbilityListItem.EType.EmblemOption;
        }

        public override void ChangeItemSize(ListItem item) {
            item.Size = new Vector2(item.Size.x, this.EmblemIcon.Sprite.localSize.y);
        }

        public void SetEmblemOption(string emblemIconName, string name, string description) {
            this.EmblemIcon.SetSprite(emblemIconName, true);
            this.TextName.SetText(name, false);
            this.TextDescription.SetText(description, false);
        }
    }
}
