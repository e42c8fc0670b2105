/*
 * One product entry of the package popup, holding only its buy button.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NRoyalPackagePopup
{
    public class RoyalPackagePopupProduct : MonoBehaviour
    {
        public CUIButton BuyButton;
    }
}
