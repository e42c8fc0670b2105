/*
 * Holds references to the duty view's association and show-ID buttons; it has no behaviour.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NDuty
{
    public class Duty : MonoBehaviour
    {
        public UIBase.NComponent.CUIButton ButtonAssociation;
        public UIBase.NComponent.CUIButton ButtonShowID;
    }
}
