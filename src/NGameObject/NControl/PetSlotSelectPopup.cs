/*
 * Switches between a pet selection view and an equipment selection view: SetType hides both views
 * and then shows only the one named by type. SetBackButton is empty.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
	public class PetSlotSelectPopup : IControl
	{
        public NGameObject.NControl.NPetSlotSelectPopup.PetSelect PetSelect;
        public NGameObject.NControl.NPetSlotSelectPopup.EquipSelect EquipSelect;

        public enum EType
        {
            PetSelect,
            EquipSelect
        }

        public override void SetBackButton()
        {
        }

        public void SetType(EType type)
        {
            // Because both views are hidden first, an unmatched type leaves both hidden.
            PetSelect.gameObject.SetActive(false);
            EquipSelect.gameObject.SetActive(false);
            if (type == EType.PetSelect) PetSelect.gameObject.SetActive(true);
            else if (type == EType.EquipSelect) EquipSelect.gameObject.SetActive(true);
        }
	}
}
