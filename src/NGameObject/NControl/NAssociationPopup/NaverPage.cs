/*
 * Page with a single login button; its Initialize does nothing.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl.NAssociationPopup
{
    public class NaverPage : MonoBehaviour
    {
        public CUIButton        LoginButton;

        public void Initialize()
        {
        }
    }
}
