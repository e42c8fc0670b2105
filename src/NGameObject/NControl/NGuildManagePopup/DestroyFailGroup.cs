/*
 * Component holding a single OK button reference; it has no logic.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildManagePopup
{
    public class DestroyFailGroup : MonoBehaviour
    {
        public CUIButton OkButton;
    }
}
