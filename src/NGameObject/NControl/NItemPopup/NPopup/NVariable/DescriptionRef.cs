/*
 * Binds the description text to three serialized presets. Each preset sets its position, width,
 * height, font size and SpacingY for one layout.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class DescriptionRef : MonoBehaviour {
        public CUIText TextDesc;
        public Setting Setting_Default_Type;
        public Setting Setting_Default_A_Type;
        public Setting Setting_A_Type;

        [System.Serializable]
        public struct Setting {
            public int PosX;
            public int PosY;
            public int Width;
            public int Height;
            public int FontSize;
            public int SpacingY;
        }
    }
}
