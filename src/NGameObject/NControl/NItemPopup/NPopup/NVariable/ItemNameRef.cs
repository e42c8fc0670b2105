/*
 * Binds the item name text to three serialized presets, each giving a position and the label's
 * width and height for one layout.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class ItemNameRef : MonoBehaviour {
        public CUIText TextItemName;
        public Setting Setting_Default_Type;
        public Setting Setting_A_Type;
        public Setting Setting_B_Type;

        [System.Serializable]
        public struct Setting {
            public int PosX;
            public int PosY;
            public int Label_Width;
            public int Label_Height;
        }
    }
}
