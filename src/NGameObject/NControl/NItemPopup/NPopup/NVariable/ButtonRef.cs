/*
 * Pairs one popup button with five serialized position presets, each a PosX and PosY pair set in
 * the Inspector, for placing the button in each layout.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class ButtonRef : MonoBehaviour {
        public CUIButton Button;
        public Setting Setting_Default_Type;
        public Setting Setting_A_Type;
        public Setting Setting_B_Type;
        public Setting Setting_C_Type;
        public Setting Setting_PosX_A_Type;

        [System.Serializable]
        public struct Setting {
            public int PosX;
            public int PosY;
        }
    }
}
