/*
 * Holds one monthly package product's buy button, price text, remaining-count text and sold-out
 * object.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMonthlyPackagePopup
{
    public class MonthlyPackagePopupProduct : MonoBehaviour
    {
        public CUIButton BuyButton;
        public CUIText Price;
        public CUIText RemainCount;
        public GameObject Soldout;
    }
}
