/*
 * Pet selection popup holding a close button and a list of slots. Each slot has a byte index, a
 * button and an icon, all set in the inspector.
 */
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NPetSlotSelectPopup
{
    public class PetSelect : MonoBehaviour
    {
        // 팝업닫기
        public CUIButton CloseButton;
        public List<Slot> ListSlot;

        [Serializable]
        public class Slot
        {
            public byte Index;
            public CUIButton Button;
            public CUISprite Icon;
        }
    }
}
