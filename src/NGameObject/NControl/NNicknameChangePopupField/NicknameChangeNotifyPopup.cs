/*
 * Holds the nickname-change notice's use, close and cancel buttons and the item icon sprite.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NNicknameChangePopupField
{
    public class NicknameChangeNotifyPopup : MonoBehaviour
    {
        public CUIButton UseButton;
        public CUIButton CloseButton;
        public CUIButton CancelButton;
        public CUISprite ItemiconSprite;
    }
}
