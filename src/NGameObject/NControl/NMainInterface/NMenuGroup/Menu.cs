/*
 * One main interface menu button and its new-marker icon. IsNew and TweenScale are hidden from the
 * inspector and set by MenuContainer and MenuGroup.
 */
namespace NGameObject.NControl.NMainInterface.NMenuGroup
{
    using UIBase.NComponent;
    using UnityEngine;

    public class Menu : MonoBehaviour
    {
        [HideInInspector]
        public bool IsNew;
        [HideInInspector]
        public TweenScale TweenScale;
        public CUIButton Button;
        public GameObject NewIcon;
    }
}
