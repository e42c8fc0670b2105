/*
 * Binds the remaining expiry time text to three serialized position presets, each a PosX and PosY
 * pair set in the Inspector.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class ExpirePeriodRemainTimeRef : MonoBehaviour {
        public CUIText TextExpirePeriodRemainTime;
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
