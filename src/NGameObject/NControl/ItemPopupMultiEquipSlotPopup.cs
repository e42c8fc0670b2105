/*
 * Shows one of two slot containers, pendant or ring, chosen through SetType, and pushes BtnClose
 * onto StackBackButton in SetBackButton.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ItemPopupMultiEquipSlotPopup : IControl
    {
        /// <summary>
        /// Pendant is pinned to 0 and Ring follows as 1.
        /// </summary>
        public enum EType
        {
            Pendant = 0,
            Ring,
        }

        // --------------------------------------------------------------------
        // IComponentData
        // --------------------------------------------------------------------
        public NItemPopupMultiEquipSlotPopup.SlotContainer PendantContainer;
        public NItemPopupMultiEquipSlotPopup.SlotContainer RingContainer;

        public CUIButton BtnClose;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public void SetType(EType type)
        {
            // Both containers are hidden first, so a later call replaces the earlier choice.
            // SetType(Ring) after SetType(Pendant) leaves only RingContainer active, and a value
            // outside the enum leaves both hidden.
            PendantContainer.gameObject.SetActive(false);
            RingContainer.gameObject.SetActive(false);

            switch (type)
            {
                case EType.Pendant:
                    PendantContainer.gameObject.SetActive(true);
                    break;
                case EType.Ring:
                    RingContainer.gameObject.SetActive(true);
                    break;
            }
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
