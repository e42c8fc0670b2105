/*
 * Refers to the single and multi cost box variants. It also keeps four serialized position
 * presets, each a PosX and PosY pair, for placing the cost box in each layout.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NCostBox;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class CostBoxRef : MonoBehaviour {
        public Single Single;
        public Multi Multi;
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
