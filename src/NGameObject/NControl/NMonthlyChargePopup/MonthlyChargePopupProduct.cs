/*
 * Holds one monthly charge product's buy button and content sprite.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMonthlyChargePopup
{
    public class MonthlyChargePopupProduct : MonoBehaviour
    {
        public CUIButton BuyButton;
        public CUISprite Content;
    }
}
