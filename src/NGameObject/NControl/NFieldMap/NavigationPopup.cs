/*
 * Holds the scene references for the navigation popup's destination text and its cancel and
 * confirm buttons.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class NavigationPopup : MonoBehaviour
    {
        public UIBase.NComponent.CUIText ToPlace;
        public UIBase.NComponent.CUIButton CancelButton;
        public UIBase.NComponent.CUIButton ConfirmButton;
    }
}
