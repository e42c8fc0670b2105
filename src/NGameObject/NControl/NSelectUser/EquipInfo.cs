/*
 * Finds equipment slots among the objects of a CUIGroup, either by part code plus slot offset or
 * by the button key. Both lookups scan Group.arrObj in order and skip objects without an
 * EquipSlot. They return the first match, or null when nothing matches.
 */
using System;
using UIBase.NComponent;

using UnityEngine;

namespace NGameObject.NControl.NSelectUser
{
    public class EquipInfo : MonoBehaviour
    {
        public CUIGroup Group;

        /// <summary>
        /// A slot matches when any of its PermissionParts equals partsCode and its Offset equals
        /// slotIndex. Example: two slots both permitting "A" with Offsets 0 and 1; GetSlot("A")
        /// returns the first and GetSlot("A", 1) returns the second.
        /// </summary>
        public EquipSlot GetSlot(string partsCode, byte slotIndex = 0)
        {
            foreach (GameObject element in this.Group.arrObj)
            {
                EquipSlot equipSlot = element.GetComponent<EquipSlot>();
                if (null != equipSlot)
                {
                    foreach (string parts in equipSlot.PermissionParts)
                    {
                        // String comparison here is ordinal and case-sensitive.
                        if (partsCode != parts)
                        {
                            continue;
                        }

                        if (equipSlot.Offset != slotIndex)
                        {
                            continue;
                        }

                        return equipSlot;
                    }
                }
            }

            String error = string.Format("Search Fail | NSelectUser.EquipInfo | GetEquipSlot | code : {0} | slotIndex : {1}", partsCode, slotIndex);

            return null;
        }

        public EquipSlot GetSlot(int uiIndex)
        {
            foreach (GameObject element in this.Group.arrObj)
            {
                EquipSlot equipSlot = element.GetComponent<EquipSlot>();
                if (null != equipSlot)
                {
                    // Button.Key is cast to int, so uiIndex must use the same numbering as the
                    // keys on the slot buttons. If keys repeat, the first slot in group order
                    // wins.
                    if (uiIndex == (int)equipSlot.Button.Key)
                    {
                        return equipSlot;
                    }
                }
            }

            String error = string.Format("Search Fail | EquipInventory | GetEquipSlot | uiIndex : {0}", uiIndex);

            return null;
        }
    }
}
