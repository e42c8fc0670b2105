/*
 * Inspector references for a pet equipment popup: name, required level and TransactionOption
 * texts, an icon, equip, drop and close buttons, and separate lists for info and required classes.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    public class PetEquipPopup : MonoBehaviour
    {
        public CUIText ItemName;
        public CUIText RequiredLevel;
        public CUIText TransactionOption;
        public CUISprite ItemIcon;
        public CUIButton EquipButton;
        public CUIButton DropButton;
        public CUIButton CloseButton;
        public CUIListNew InfoList;
        public CUIListNew RequiredClassList;
    }
}
