/*
 * Slot data read by EquipInfo: the button whose Key identifies the slot, its icon sprites, the
 * part codes it accepts and its Offset among slots that share a part.
 */
using Swift.Infra;

using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NSelectUser
{
    public class EquipSlot : MonoBehaviour
    {
        public CUIButton Button;
        public CUISprite ItemIcon;
        public CUISprite GradeIcon;

        public string[] PermissionParts;
        public int Offset;

        public bool IsFirst = true;
    }
}
