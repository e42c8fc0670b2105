/*
 * Confirm panel for handing over guild leadership: buttons, the shown name and the chosen
 * character's number.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildManagePopup
{
    public class ChangeLeaderGroup : MonoBehaviour
    {
        public CUIButton OkButton;
        public CUIButton CancelButton;

        public CUIText LeaderName;

        public ulong NewLeaderCharNo { get; set; }
    }
}
