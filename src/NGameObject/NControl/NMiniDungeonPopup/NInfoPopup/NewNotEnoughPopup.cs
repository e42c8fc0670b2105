/*
 * Cancel and confirm buttons for a shortfall prompt; NewInfoPopup uses this type for both cash and
 * tickets.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewNotEnoughPopup : MonoBehaviour
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
    }
}
