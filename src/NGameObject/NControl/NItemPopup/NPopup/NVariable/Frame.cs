/*
 * Groups references to three frame pieces and two line pieces of the popup, all assigned in the
 * Inspector.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NFrame;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class Frame : MonoBehaviour {
        public FrameRef Frame_1;
        public FrameRef Frame_2;
        public FrameRef Frame_3;
        public FrameRef Line_1;
        public FrameRef Line_2;
    }
}
