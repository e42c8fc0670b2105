/*
 * Holds the cancel and confirm buttons of the elite dungeon warning popup.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NEliteDungeon
{
    public class WarnningPopup : MonoBehaviour
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
    }
}
