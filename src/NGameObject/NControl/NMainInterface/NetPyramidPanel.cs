/*
 * References for a panel with a toggle button and life and point texts.
 */
namespace NGameObject.NControl.NMainInterface
{
    using UIBase.NComponent;
    using UnityEngine;

    public class NetPyramidPanel : MonoBehaviour
    {
        public CUIButton ToggleButton;
        public GameObject Panel;
        public CUIText Life;
        public CUIText Point;
    }
}
