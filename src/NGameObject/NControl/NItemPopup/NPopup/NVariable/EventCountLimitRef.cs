/*
 * Binds the remaining and total count texts of an event limit to four serialized position presets,
 * each a PosX and PosY pair set in the Inspector.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class EventCountLimitRef : MonoBehaviour {
        public CUIText TextRemain;
        public CUIText TextTotal;
        public Setting Setting_Default_Type;
        public Setting Setting_A_Type;
        public Setting Setting_B_Type;
        public Setting Setting_C_Type;

        [System.Serializable]
        public struct Setting {
            public int PosX;
            public int PosY;
        }
    }
}
