/*
 * Binds one crystal limit text label to three serialized position presets, each a PosX and PosY
 * pair set in the Inspector.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class CrystalLimitRef : MonoBehaviour {
        public CUIText TextCrystalLimit;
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
