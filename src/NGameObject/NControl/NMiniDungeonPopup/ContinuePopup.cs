/*
 * Continue popup with cancel and confirm buttons.
 */
using UnityEngine;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NSound;

namespace NGameObject.NControl.NMiniDungeonPopup
{
    public class ContinuePopup : MonoBehaviour
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
    }
}
