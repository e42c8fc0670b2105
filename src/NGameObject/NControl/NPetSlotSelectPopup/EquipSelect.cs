/*
 * Pet slot popup layout that pairs each slot's pet button, icon and cover with an equip button,
 * icon, cover and plus marker. The list is filled in the inspector.
 */
using System;
using UIBase.NComponent;
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NPetSlotSelectPopup
{
    public class EquipSelect : MonoBehaviour
    {
        // 팝업닫기
        public CUIButton CloseButton;
        public List<SlotSet> ListSlotSet;

        /// <summary>
        /// Serializable, so Unity can show and fill ListSlotSet entries in the inspector; Index is
        /// the slot's byte number.
        /// </summary>
        [Serializable]
        public class SlotSet
        {
            public byte Index;
            public CUIButton PetButton;
            public CUISprite PetIcon;
            public GameObject PetCover;
            public CUIButton EquipButton;
            public CUISprite EquipIcon;
            public GameObject EquipCover;
            public GameObject EquipPlusObj;
        }
    }
}
