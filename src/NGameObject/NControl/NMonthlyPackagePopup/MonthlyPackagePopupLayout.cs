/*
 * Holds the monthly package popup's resolution button and its product entries.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMonthlyPackagePopup
{
    public class MonthlyPackagePopupLayout : MonoBehaviour
    {
        public CUIButton ResolutionButton;
        public MonthlyPackagePopupProduct[] Products;
    }
}
