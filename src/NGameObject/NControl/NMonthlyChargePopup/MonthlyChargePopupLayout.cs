/*
 * Holds the monthly charge popup's product entries as an array.
 */
using UnityEngine;

namespace NGameObject.NControl.NMonthlyChargePopup
{
    public class MonthlyChargePopupLayout : MonoBehaviour
    {
        public MonthlyChargePopupProduct[] Products;
    }
}
