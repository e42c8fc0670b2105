/*
 * Holds only references for a package popup: a resolution button and an array of product entries.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NRoyalPackagePopup
{
    public class RoyalPackagePopupLayout : MonoBehaviour
    {
        public CUIButton ResolutionButton;
        public RoyalPackagePopupProduct[] Products;
    }
}
