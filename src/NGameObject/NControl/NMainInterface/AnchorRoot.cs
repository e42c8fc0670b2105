/*
 * Holds references to seven UI anchors, one for each screen edge, corner or centre position.
 */
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class AnchorRoot : MonoBehaviour
    {
        public UIAnchor BottomRight;
        public UIAnchor TopRight;
        public UIAnchor BottomLeft;
        public UIAnchor TopLeft;
        public UIAnchor Bottom;
        public UIAnchor Center;
        public UIAnchor Top;
    }
}
