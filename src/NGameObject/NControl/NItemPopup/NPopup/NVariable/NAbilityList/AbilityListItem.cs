/*
 * One row of the popup's ability list, holding a child view for each row kind and showing one at a
 * time. GetEnableAbilityListItemType activates the child whose type matches, hides the others and
 * remembers that type. ChangeItemSize then asks that child for the row height and resizes the
 * row's BoxCollider to match. GetAbilityListItemType only looks a child up and does not change
 * what is shown.
 */
using System;
using System.Collections.Generic;
using UIBase.NObject.NList;
using UnityEngine;
using UIBase.NComponent.NList;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList {
    public class AbilityListItem : UIListItem {
        public List<NAbilityListItem.IAbilityListItem> AbilityListItemList;
        /// <summary>
        /// Set only by GetEnableAbilityListItemType; until then it defaults to Description (0).
        /// </summary>
        private EType EnableType;

        public enum EType {
            Description = 0,
            EventCountLimit = 1,
            Image = 2,
            ImageTitle = 3,
            LabelOption = 4,
            LabelOptionPeriod = 5,
            Line = 6,
            Period = 7,
            PotentialOption = 8,
            PotentialTitle = 9,
            PotentialUnvalued = 10,
            Separator = 11,
            SetOption = 12,
            SetPetObject = 13,
            EmblemOption = 14,
        }
        /// <summary>
        /// Indexes AbilityListItemList by the enum value, so the list must be ordered by EType. For
        /// example, with 14 entries, EmblemOption (14) returns early and the collider is not
        /// resized.
        /// </summary>
        public void ChangeItemSize(ListItem item) {
            if (AbilityListItemList.Count <= (int)EnableType) {
                return;
            }

            AbilityListItemList[(int)EnableType].ChangeItemSize(item);

            var boxCollider = this.GetComponent<BoxCollider>();
            boxCollider.size = new Vector3(item.Size.x, item.Size.y, boxCollider.size.z);
        }

        public NAbilityListItem.IAbilityListItem GetEnableAbilityListItemType(EType type) {
            NAbilityListItem.IAbilityListItem retItem = null;

            // A type whose value is not below the list count returns null and leaves both
            // EnableType and visibility unchanged.
            if (AbilityListItemList.Count <= (int)type) {
                return retItem;
            }

            this.EnableType = type;

            // If several children report the same type, all of them are shown and the last one is
            // returned.
            foreach (var item in AbilityListItemList) {
                if (item.GetAbilityListItemType() == type) {
                    item.gameObject.SetActive(true);
                    retItem = item;
                } else {
                    item.gameObject.SetActive(false);
                }
            }

            return retItem;
        }

        public NAbilityListItem.IAbilityListItem GetAbilityListItemType(EType type) {
            NAbilityListItem.IAbilityListItem retItem = null;

            if (AbilityListItemList.Count <= (int)type) {
                return retItem;
            }

            // Like the method above, the last matching child wins; nothing is activated or hidden.
            foreach (var item in AbilityListItemList) {
                if (item.GetAbilityListItemType() == type) {
                    retItem = item;
                }
            }

            return retItem;
        }
    }
}
