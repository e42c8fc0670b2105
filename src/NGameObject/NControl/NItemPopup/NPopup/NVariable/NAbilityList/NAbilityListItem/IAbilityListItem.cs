/*
 * Base for every ability row view: each subclass reports its EType for lookup and sets its row's
 * height.
 */
using UnityEngine;
using UIBase.NComponent.NList;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {
    public abstract class IAbilityListItem : MonoBehaviour {
        public abstract AbilityListItem.EType GetAbilityListItemType();
        public abstract void ChangeItemSize(ListItem item);
    }
}
