/*
 * Binds the popup's item icon to three serialized position presets, each a PosX and PosY pair set
 * in the Inspector.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class ItemIconRef : MonoBehaviour {
        public CUIItemIcon ItemIcon;
        public Setting Setting_Default_Type;
        public Setting Setting_A_Type;
        public Setting Setting_B_Type;

        [System.Serializable]
        public struct Setting {
            public int PosX;
            public int PosY;
        }
    }
}
