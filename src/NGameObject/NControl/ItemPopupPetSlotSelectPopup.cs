/*
 * Switches between a pet-selection panel and an equip-selection panel through SetType; its
 * SetBackButton override is empty and pushes nothing onto StackBackButton.
 */
using UnityEngine;

namespace NGameObject.NControl
{
    public class ItemPopupPetSlotSelectPopup : IControl
    {
        /// <summary>
        /// PetSelect is 0 and EquipSelect is 1.
        /// </summary>
        public enum EType
        {
            PetSelect = 0,
            EquipSelect,
        }

        // --------------------------------------------------------------------
        // IComponentData
        // --------------------------------------------------------------------
         public NItemPopupPetSlotSelectPopup.PetSelect PetSelect;
         public NItemPopupPetSlotSelectPopup.EquipSelect EquipSelect;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------

        public override void SetBackButton()
        {

        }
        public void SetType(EType type)
        {
            // Both panels are turned off before the switch, so one is active after a call with a
            // defined value and none after an undefined one.
            PetSelect.gameObject.SetActive(false);
            EquipSelect.gameObject.SetActive(false);

            switch (type)
            {
                case EType.PetSelect:
                     PetSelect.gameObject.SetActive(true);
                    break;
                case EType.EquipSelect:
                   EquipSelect.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
