/*
 * Holds the continue popup's cancel, confirm and close buttons and its remaining-time label.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup
{
    public class NewContinuePopup : MonoBehaviour
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
        public CUIText RemainTimeLabel;

        public CUIButton BtnClose;
    }
}
