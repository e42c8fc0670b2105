/*
 * Revive popup with a single confirm button.
 */
using UnityEngine;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NSound;

namespace NGameObject.NControl.NMiniDungeon
{
    public class RevivePopup : MonoBehaviour
    {
        public CUIButton BtnConfirm;
    }
}
