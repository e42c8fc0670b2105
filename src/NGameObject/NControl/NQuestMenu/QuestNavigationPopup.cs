/*
 * Holds only references for a popup with confirm and cancel buttons and a destination text; its
 * behaviour is wired by other code.
 */
using NGameObject.NControl.NWorldMap;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NQuestMenu
{
    public class QuestNavigationPopup : MonoBehaviour
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIText DestText;
    }
}
